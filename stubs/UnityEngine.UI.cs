// Stand-in for Unity's UI, advertisement and social-platform packages: a label's text, and an advert that
// only prints that it is shown.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() => System.Console.WriteLine("an advert is shown");
    }
}

namespace UnityEngine.SocialPlatforms { }
