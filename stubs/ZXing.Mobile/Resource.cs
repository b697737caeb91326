// Stand-in for ZXing.Net.Mobile's generated Resource class: the ids of its scanner layouts, which the app's designer reassigns.
namespace ZXing.Mobile
{
    public partial class Resource
    {
        public partial class Id
        {
            public static int contentFrame = 2131230720;
        }

        public partial class Layout
        {
            public static int zxingscanneractivitylayout = 2130903040;
            public static int zxingscannerfragmentlayout = 2130903041;
        }
    }
}
