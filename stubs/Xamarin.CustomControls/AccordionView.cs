// Stand-in for Xamarin.CustomControls' AccordionView: a menu of items, each a header showing its
// Text over the items it holds. A tap on an item raises its OnClick and opens or closes the items
// it holds (closed at first).
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Xamarin.CustomControls
{
    public delegate void ClickEventHandler(object sender, AccordionItemClickEventArgs e);

    public class AccordionItemClickEventArgs : EventArgs
    {
        public AccordionItemClickEventArgs(AccordionItemView item) { Item = item; }
        public AccordionItemView Item { get; }
    }

    public class AccordionView : StackLayout
    {
    }

    [ContentProperty(nameof(Items))]
    public class AccordionItemView : StackLayout
    {
        readonly Button header = new Button();
        readonly StackLayout body = new StackLayout { IsVisible = false };

        public AccordionItemView()
        {
            header.Clicked += (s, e) => Click();
            Children.Add(header);
            Children.Add(body);
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Click) });
        }

        public event ClickEventHandler OnClick;

        public string Text { get => header.Text; set => header.Text = value; }

        public IList<View> Items => body.Children;

        void Click()
        {
            body.IsVisible = !body.IsVisible;
            OnClick?.Invoke(this, new AccordionItemClickEventArgs(this));
        }
    }
}
