/*
 * Keeps the text and enabled state of one toolbar action button in fields, so a subclass can set
 * them before the options menu exists. OnCreateOptionsMenu inflates the menu, finds the button
 * inside the action item's view, routes its clicks to OnActionButtonClick and copies the stored
 * state onto it. After that, each setter also writes straight to the button.
 */
namespace Helper.Mobile.Android.App
{
    public abstract class ActionButtonActivity : BaseActivity
    {
        private global::Android.Widget.Button mButton;
        private string mButtonText = "完成";
        private bool mButtonEnabled = false;

        protected virtual void OnActionButtonClick()
        { 
        }

        protected bool ActionButtonEnabled
        {
            get { return mButtonEnabled; }
            set
            {
                mButtonEnabled = value;
                // Before the menu is created mButton is null, so only the field changes;
                // OnCreateOptionsMenu applies the value later.
                if (mButton != null)
                    mButton.Enabled = value;
            }
        }

        protected string ActionButtonText
        {
            get { return mButtonText; }
            set
            {
                mButtonText = value;
                if (mButton != null)
                    mButton.Text = value;
            }
        }

        public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            mButton = menu.FindItem(Resource.Id.menu_action_button).ActionView.FindViewById<global::Android.Widget.Button>(Resource.Id.button);
            mButton.Click += delegate 
            {
                this.OnActionButtonClick();
            };
            mButton.Enabled = mButtonEnabled;
            mButton.Text = mButtonText;
            return base.OnCreateOptionsMenu(menu);
        }
    }
}
