// Stand-in for Silverlight 2's System.Windows.Browser: the hosting web page, whose error console is standard error here.
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static readonly HtmlWindow Window = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// Unlike the browser's Eval, this runs nothing: it prints the script and returns null.
        /// </summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
