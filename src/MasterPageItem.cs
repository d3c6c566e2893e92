/*
 * A drawer entry that pairs a title and icon file name with the action MainAppPage runs when it is
 * tapped.
 */
using System;
namespace AskSiri
{
    public class MasterPageItem
    {
        public MasterPageItem(string t, string i, MasterPageItemAction a)
        {
            Title = t;
            Icon = i;
            Action = a;
        }

        public string Title { get; set; }
        public string Icon { get; set; }
        public MasterPageItemAction Action { get; set; }
    }

    public enum MasterPageItemAction
    {
        IAP,
        FB,
        RTA,
        TOD,
        ADD,
        CFG
    };
}
