/*
 * Starts the system camera to write a photo to a given file path and raises Taked when the host
 * activity reports a successful result for this class's request code. The constructor subscribes
 * to the activity's ActivityResult event. NewRandomFileName supplies unused paths in the app temp
 * directory for the photo.
 */
namespace Helper.Mobile.Image
{
    using Android.Content;
    using Android.Net;
    using Helper.Mobile.Ant;
    using Java.IO;
    using System;
    using System.IO;
    using AppContext = Helper.Mobile.AppContext;

    public class TakeCamera
    {
        private const int REQUEST_CAMERA = 209;
        private IActivity mActivity;
        public event EventHandler Taked;
        public TakeCamera(IActivity activity)
        {
            this.mActivity = activity;
            // Removing before adding keeps this instance's handler attached only once to the
            // activity's event.
            this.mActivity.ActivityResult -= new EventHandler<ActivityResultArgs>(this.OnActivityResult);
            this.mActivity.ActivityResult += new EventHandler<ActivityResultArgs>(this.OnActivityResult);
        }

        public void Take(string fileName)
        {
            Intent intent = new Intent("android.media.action.IMAGE_CAPTURE").PutExtra("output", Android.Net.Uri.FromFile(new Java.IO.File(fileName)));
            this.mActivity.StartActivityForResult(intent, REQUEST_CAMERA);
        }

        private void OnActivityResult(object sender, ActivityResultArgs e)
        {
            // -1 is Android's OK result code. Taked carries no path, so the caller uses the file
            // name it passed to Take.
            if ((int)e.ResultCode == -1 && REQUEST_CAMERA == e.RequestCode)
            {
                if (this.Taked != null)
                    this.Taked(this, EventArgs.Empty);
            }
        }

        public static string NewRandomFileName(string fileType = ".jpg")
        {
            string path = string.Format("{0}/{1}{2}", AppContext.AppTempDir, Guid.NewGuid(), fileType ?? ".jpg");
            if (!System.IO.File.Exists(path))
                return path;
            // A GUID collision with an existing file just draws a new name.
            return TakeCamera.NewRandomFileName(fileType);
        }

        public static readonly string[] PERMISSIONS = new string[] { Android.Manifest.Permission.Camera };
    }
}
