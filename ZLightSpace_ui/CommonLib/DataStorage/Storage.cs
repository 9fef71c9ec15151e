namespace CommonLib.DataStorage
{
    /// <summary>
    /// A small persisted store of whole numbers by name, kept under the user's application data
    /// folder (see PublisherStorage).
    /// </summary>
    public static class Storage
    {
        public static void Write(string key, int value)
        {
            PublisherStorage.Write(key, value);
        }

        /// <summary>
        /// Null when nothing is stored under the key.
        /// </summary>
        public static int? Read(string key)
        {
            return PublisherStorage.Read(key);
        }
    }
}
