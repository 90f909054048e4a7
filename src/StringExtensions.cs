namespace SpriteSheetsCreator {
    public static class StringExtensions {

        /// <summary>
        /// The text as an int, or defaultValue when it does not parse (empty text, letters).
        /// </summary>
        public static int toInteger(this string text, int defaultValue) {
            int value;
            return int.TryParse(text, out value) ? value : defaultValue;
        }
    }
}
