namespace NeverRageServer.Utility
{
    public static class StringUtility
    {
        /// <summary>
        /// The text without its double quotes, e.g. a JSON string's "P2" gives P2.
        /// </summary>
        public static string RemoveQuotes(this string text)
        {
            return text.Replace("\"", "");
        }
    }
}
