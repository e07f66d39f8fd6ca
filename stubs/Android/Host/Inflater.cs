// Stand-in for Android's LayoutInflater and MenuInflater engines: builds view trees from the app's
// layout XML (tag name to view type, support-library and app custom views by full name, created
// with their (Context, IAttributeSet) constructor) and menus from menu XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    /// <summary>
    /// Inflates layout XML.
    /// </summary>
    public static class Inflater
    {
        //fields
        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        private static readonly string[] widgetNamespaces = { "Android.Widget", "Android.Views", "Android.Webkit" };

        /// <summary>
        /// Inflates a layout resource.
        /// </summary>
        public static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var element = XDocument.Parse(AppResources.FileXml(layoutId)).Root;
            var view = Build(context, element);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private static View Build(Context context, XElement element)
        {
            var attrs = new XmlAttributes(element);
            var type = Resolve(element.Name.LocalName, element.HasElements);
            View view;
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            if (ctor != null)
            {
                try
                {
                    view = (View)ctor.Invoke(new object[] { context, attrs });
                }
                catch (TargetInvocationException ex)
                {
                    throw new Android.Views.InflateException("Binary XML file: Error inflating class " + element.Name.LocalName + ": " + ex.InnerException?.Message, ex.InnerException);
                }
            }
            else
            {
                // Views without a (Context, IAttributeSet) constructor still get built here.
                // Android's inflater needs that constructor and throws InflateException without
                // it.
                view = (View)Activator.CreateInstance(type, context);
            }
            Apply(view, attrs);
            if (view is ViewGroup group)
            {
                AddChildren(context, element, group);
                if (view is Android.Support.Design.Widget.NavigationView nav && attrs.App("headerLayout") is string header)
                {
                    nav.InflateHeaderView(AppResources.Lookup("Layout", header.Replace("@layout/", string.Empty)));
                }
            }
            return view;
        }

        private static void AddChildren(Context context, XElement element, ViewGroup group)
        {
            foreach (var child in element.Elements())
            {
                group.AddView(Build(context, child));
            }
        }

        private static void Apply(View view, XmlAttributes attrs)
        {
            // Every view gets plain MarginLayoutParams from its own layout_ attributes. Android
            // has the parent generate params of its own type and ignores the root's layout_
            // attributes when no root is given.
            var lp = new ViewGroup.MarginLayoutParams(Size(attrs.Android("layout_width")), Size(attrs.Android("layout_height")));
            lp.Gravity = Gravity(attrs.Android("layout_gravity"));
            view.LayoutParameters = lp;
            if (attrs.Android("id") is string id)
            {
                view.Id = AppResources.ResolveId(id);
            }
            if (attrs.Android("visibility") is string visibility)
            {
                view.Visibility = Visibility(visibility);
            }
            if (attrs.Android("enabled") == "false")
            {
                view.Enabled = false;
            }
            if (view is TextView text)
            {
                if (attrs.Android("text") is string value)
                {
                    text.Text = AppResources.ResolveText(value);
                }
                if (attrs.Android("hint") is string hint)
                {
                    text.Hint = AppResources.ResolveText(hint);
                }
                // Of inputType only values containing "assword" have an effect here, and they set
                // the bare password variation. Android applies every input type.
                if (attrs.Android("inputType") is string inputType && inputType.Contains("assword"))
                {
                    text.InputType = Android.Text.InputTypes.TextVariationPassword;
                }
            }
            if (view is ImageView image && attrs.Android("src") is string src)
            {
                image.SetImageResource(AppResources.Lookup("Drawable", src.Substring(src.IndexOf('/') + 1)));
            }
            string menu = attrs.App("menu");
            if (menu != null)
            {
                int menuId = AppResources.Lookup("Menu", menu.Replace("@menu/", string.Empty));
                (view as Android.Support.Design.Widget.NavigationView)?.InflateMenu(menuId);
                (view as Android.Support.Design.Widget.BottomNavigationView)?.InflateMenu(menuId);
            }
        }

        private static int Size(string value)
        {
            switch (value)
            {
                case "match_parent":
                case "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                case null:
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
                default:
                    // Units are cut off and not scaled by screen density. "48dp" gives 48 and
                    // "2.5dp" gives 2, where Android would convert dp to pixels.
                    return int.TryParse(new string(value.TakeWhile(char.IsDigit).ToArray()), out int n) ? n : 0;
            }
        }

        private static int Gravity(string value)
        {
            if (value == null)
            {
                return 0;
            }
            // Only end or right map to a gravity here, and every other value gives 0, unlike
            // Android, which also handles center, start, top and bottom.
            if (value.Contains("end") || value.Contains("right"))
            {
                return (int)GravityFlags.End;
            }
            return 0;
        }

        internal static ViewStates Visibility(string value)
        {
            return value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
        }

        /// <summary>
        /// Finds the view type of an XML tag: app types by full name, support-library names by their
        /// .NET namespace, plain names in Android.Widget/Views/Webkit. Unknown tags become a
        /// FrameLayout (with children) or a View.
        /// </summary>
        private static Type Resolve(string tag, bool hasChildren)
        {
            if (typeCache.TryGetValue(tag, out var cached))
            {
                return cached;
            }
            Type type = null;
            var standIn = typeof(View).Assembly;
            if (tag.Contains('.'))
            {
                type = AppResources.App?.GetTypes().FirstOrDefault(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase) && typeof(View).IsAssignableFrom(t));
                if (type == null)
                {
                    var parts = tag.Split('.');
                    string name = string.Join(".", parts.Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1)));
                    type = standIn.GetType(name);
                }
            }
            else
            {
                type = widgetNamespaces.Select(ns => standIn.GetType(ns + "." + tag)).FirstOrDefault(t => t != null);
            }
            if (type == null || !typeof(View).IsAssignableFrom(type))
            {
                // An unknown tag falls back to a plain view here, while Android throws
                // InflateException.
                Console.Error.WriteLine("[inflater] unknown view tag <" + tag + ">; using a " + (hasChildren ? "FrameLayout" : "View"));
                type = hasChildren ? typeof(FrameLayout) : typeof(View);
            }
            typeCache[tag] = type;
            return type;
        }

        internal static void ClearCache() => typeCache.Clear();
    }

    /// <summary>
    /// The attributes of one XML element, as a view's constructor sees them.
    /// </summary>
    public class XmlAttributes : Java.Lang.Object, IAttributeSet
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly List<XAttribute> attributes;

        public XmlAttributes(XElement element)
        {
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        internal string Android(string name) => attributes.FirstOrDefault(x => x.Name.LocalName == name && x.Name.Namespace == AndroidNs)?.Value;

        internal string App(string name) => attributes.FirstOrDefault(x => x.Name.LocalName == name && x.Name.Namespace != AndroidNs && x.Name.Namespace != XNamespace.None)?.Value;
    }

    /// <summary>
    /// A menu and its items, filled from menu XML.
    /// </summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        internal List<MenuItem> Items { get; } = new List<MenuItem>();

        /// <summary>
        /// Gets or sets whether checking an item unchecks the others (a bottom bar's menu).
        /// </summary>
        internal bool Exclusive { get; set; }

        /// <summary>
        /// Adds the items of a menu resource.
        /// </summary>
        public static void Fill(Menu menu, int menuRes)
        {
            Add(menu, XDocument.Parse(AppResources.FileXml(menuRes)).Root);
        }

        private static void Add(Menu menu, XElement element)
        {
            foreach (var e in element.Elements())
            {
                var attrs = new XmlAttributes(e);
                if (e.Name.LocalName == "group")
                {
                    Add(menu, e);
                }
                else if (e.Name.LocalName == "item")
                {
                    var item = new MenuItem(AppResources.ResolveId(attrs.Android("id")), AppResources.ResolveText(attrs.Android("title")));
                    item.Owner = menu;
                    item.SetVisible(attrs.Android("visible") != "false");
                    item.SetChecked(attrs.Android("checked") == "true");
                    menu.Items.Add(item);
                    var sub = e.Element("menu");
                    if (sub != null)
                    {
                        item.Sub = new Menu();
                        Add(item.Sub, sub);
                    }
                }
            }
        }

        internal IEnumerable<MenuItem> All => Items.SelectMany(i => new[] { i }.Concat(i.Sub?.All ?? Enumerable.Empty<MenuItem>()));

        /// <summary>
        /// Checks one item and unchecks the rest (SetCheckedItem, a bottom-bar pick).
        /// </summary>
        internal void CheckOnly(int id)
        {
            foreach (var i in All)
            {
                i.SetChecked(i.ItemId == id);
            }
        }

        public IMenuItem FindItem(int id) => All.FirstOrDefault(i => i.ItemId == id);
    }

    /// <summary>
    /// A menu item.
    /// </summary>
    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int id, string title)
        {
            ItemId = id;
            Title = title;
        }

        internal Menu Sub { get; set; }

        internal Menu Owner { get; set; }

        public int ItemId { get; }

        public string Title { get; private set; }

        public bool IsVisible { get; private set; } = true;

        public bool IsChecked { get; private set; }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetChecked(bool isChecked)
        {
            if (isChecked && Owner != null && Owner.Exclusive)
            {
                Owner.Items.ForEach(i => i.IsChecked = false);
            }
            IsChecked = isChecked;
            return this;
        }
    }
}
