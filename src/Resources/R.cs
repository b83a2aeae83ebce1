using System.Drawing;

namespace AutoMate.Resources.Triggers
{
    /// <summary>
    /// The texts shared by the triggers.
    /// </summary>
    public static class R
    {
        public const string ImpersonatorFailed = "Could not log on as user {0}.";
    }

    /// <summary>
    /// The triggers' icons: a blank placeholder until the art is drawn.
    /// </summary>
    internal static class Art
    {
        internal static Icon Blank()
        {
            using (var stream = typeof(Art).Assembly.GetManifestResourceStream("Blank.ico"))
                return new Icon(stream);
        }
    }
}
