// Stands in for Android.Views.IMenu, IMenuItem and MenuInflater: an options menu built from Resources/menu/<name>.xml; an item
// with app:actionLayout gets that layout as its action view. The device lists the visible items and chooses one.
using System.Collections.Generic;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.Runtime;

namespace Android.Views
{
    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        bool IsVisible { get; }
        View ActionView { get; }
        IMenuItem SetVisible(bool visible);
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem FindItem(int id) => Items.Find(i => i.ItemId == id);
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }
        public bool IsVisible { get; set; } = true;
        public View ActionView { get; set; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        public MenuInflater(Context context) { this.context = context; }

        public void Inflate(int menuRes, IMenu menu)
        {
            var name = ResourceTable.Name(menuRes);
            var file = name == null ? null : ResourceTable.File("menu", name.Value.name);
            if (file == null) throw new Resources.NotFoundException(menuRes);
            var items = ((Menu)menu).Items;
            // Every item element, nested ones included, goes into this one flat list, and only the
            // id, title, visibility and action layout are read. Android puts nested items in
            // submenus and also reads icons and show-as-action flags.
            foreach (var e in XDocument.Load(file).Root.Descendants("item"))
            {
                var a = new AttributeSet(e);
                var item = new MenuItem
                {
                    ItemId = a.IdAttributeResourceValue(View.NoId),
                    Title = ResourceTable.Resolve(a.Android("title")),
                    IsVisible = a.Android("visible") != "false",
                };
                var layout = ResourceTable.Reference(a.App("actionLayout") ?? a.Android("actionLayout"));
                if (layout != null) item.ActionView = LayoutInflater.From(context).Inflate(ResourceTable.Id("layout", layout.Value.name), null);
                items.Add(item);
            }
        }
    }
}
