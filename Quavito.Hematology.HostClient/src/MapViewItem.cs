/*
 * Pairs an arbitrary identifier object with display text; ToString returns only the text, or an
 * empty string when it is null, so list controls show it.
 */
namespace Quavito.Hematology.HostClient
{
    public class MapViewItem
    {
        public MapViewItem(object id, string showContent)
        {
            Identify = id;
            Content = showContent;
        }

        public object Identify
        {
            get;
            set;
        }

        public string Content
        {
            get;
            set;
        }

        public override string ToString()
        {
            return !string.IsNullOrEmpty(Content) ? Content : string.Empty;
        }

    }
}
