// Stand-in for the phone and its Xamarin.Forms renderer: does what a platform head does before
// `new App()`, fires Appearing and Disappearing as pages are pushed and popped, shows the current
// screen as text with a number for each tappable thing, and acts on `tap N`, `type N TEXT`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using AskSiri;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIns
{
    public class Phone
    {
        readonly List<Action<string>> taps = new List<Action<string>>();
        readonly MainAppPage root;
        readonly NavigationPage nav;
        AlertArguments alert;
        ActionSheetArguments sheet;

        public Phone(string platform = Device.Android)
        {
            Device.PlatformServices = new PlatformServices(platform);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IAdMobDisplay, AdStandIn>();
            DependencyService.Register<IInAppPurchases, StoreStandIn>();
            DependencyService.Register<IRTASocialFollow, SocialStandIn>();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => alert = a);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) => sheet = a);

            new App();
            root = (MainAppPage)App.RootPage;
            root.IsPlatformEnabled = true;
            nav = (NavigationPage)root.Detail;
            // Disappearing goes to the page that was on top before the push, then Appearing goes
            // to the pushed page.
            nav.Pushed += (s, e) => { Disappear(nav.Navigation.NavigationStack.Reverse().ElementAt(1)); Appear(e.Page); };
            nav.Popped += (s, e) => { Disappear(e.Page); Appear(nav.CurrentPage); };
            Appear(nav.CurrentPage);
        }

        static void Appear(Page page)
        {
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        static void Disappear(Page page) => page.SendDisappearing();

        /// <summary>Acts on one line the user typed; false when it was not understood.</summary>
        public bool Command(string line)
        {
            var words = line.Trim().Split(' ', 3);
            if (words.Length < 2 || !int.TryParse(words[1], out int n) || n < 1 || n > taps.Count)
            {
                return false;
            }
            if (words[0] == "tap")
            {
                taps[n - 1](null);
            }
            else if (words[0] == "type")
            {
                taps[n - 1](words.Length > 2 ? words[2] : string.Empty);
            }
            else
            {
                return false;
            }
            return true;
        }

        public string Screen()
        {
            taps.Clear();
            var sb = new StringBuilder();
            if (alert != null)
            {
                var a = alert;
                sb.AppendLine($"Alert: {a.Title}").AppendLine(a.Message);
                if (a.Accept != null) { Tappable(sb, "", a.Accept, _ => { alert = null; a.SetResult(true); }); }
                Tappable(sb, "", a.Cancel, _ => { alert = null; a.SetResult(false); });
            }
            else if (sheet != null)
            {
                var a = sheet;
                sb.AppendLine($"Action sheet: {a.Title}");
                foreach (string choice in a.Buttons.Append(a.Destruction).Append(a.Cancel).Where(c => c != null))
                {
                    Tappable(sb, "", choice, _ => { sheet = null; a.SetResult(choice); });
                }
            }
            else if (root.IsPresented)
            {
                Render(sb, root.Master, "");
                Tappable(sb, "", "Close menu", _ => root.IsPresented = false);
            }
            else
            {
                Render(sb, nav.CurrentPage, "");
            }
            return sb.ToString();
        }

        void Tappable(StringBuilder sb, string indent, string text, Action<string> act)
        {
            taps.Add(act);
            sb.AppendLine($"{indent}[{taps.Count}] {text}");
        }

        void Render(StringBuilder sb, Element element, string indent)
        {
            // Hidden elements and everything under them are left out; nothing is measured or laid
            // out, so visible children simply print in order.
            if (element is VisualElement v && !v.IsVisible)
            {
                return;
            }
            switch (element)
            {
                case ContentPage page:
                    if (!string.IsNullOrEmpty(page.Title)) { sb.AppendLine($"{indent}=== {page.Title} ==="); }
                    Render(sb, page.Content, indent);
                    break;
                // Only the element kinds in this switch print anything; any other view, with its
                // children, gives no line.
                case Layout<View> layout:
                    if (layout.BackgroundColor != Color.Default)
                    {
                        sb.AppendLine($"{indent}(colour {layout.BackgroundColor.ToHex()})");
                    }
                    foreach (View child in layout.Children)
                    {
                        Render(sb, child, indent);
                    }
                    break;
                case Label label:
                    sb.AppendLine(indent + label.Text);
                    break;
                case Image image:
                    sb.AppendLine($"{indent}(image {Describe(image.Source)})");
                    break;
                case Button button:
                    Tappable(sb, indent, button.Text, _ => ((IButtonController)button).SendClicked());
                    break;
                case InputView input:
                    Tappable(sb, indent, $"<{input.Placeholder}: {input.Text}>", text =>
                    {
                        // Tapping or typing only sets IsFocused and, for type, Text; no keyboard
                        // appears and no Completed event is raised.
                        input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                        if (text != null) { input.Text = text; }
                    });
                    break;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (int i = 0; i < cells.Count; i++)
                    {
                        RenderRow(sb, list, cells[i], i, indent);
                    }
                    break;
            }
        }

        void RenderRow(StringBuilder sb, ListView list, Cell cell, int index, string indent)
        {
            string text = cell is TextCell t ? t.Text + (string.IsNullOrEmpty(t.Detail) ? "" : $" ({t.Detail})") : "row";
            if (cell is ImageCell i) { text += $" (image {Describe(i.ImageSource)})"; }
            // Every row tap reports section 0, with the row's index in the flat templated item
            // list.
            Tappable(sb, indent, text, _ => ((IListViewController)list).NotifyRowTapped(0, index, cell));
            if (cell is ViewCell viewCell) { Render(sb, viewCell.View, indent + "    "); }
            foreach (MenuItem action in cell.ContextActions)
            {
                Tappable(sb, indent + "    ", action.Text, _ => ((IMenuItemController)action).Activate());
            }
        }

        static string Describe(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case StreamImageSource resource:
                    using (var stream = resource.Stream(CancellationToken.None).Result)
                    {
                        return stream == null ? "resource missing" : $"embedded, {stream.Length} bytes";
                    }
                default:
                    return "none";
            }
        }
    }
}
