namespace Aurora.Profiles
{
    public class ApplicationConfig
    {
        public ApplicationConfig(string id, string name)
        {
            ID = id;
            Name = name;
        }

        /// <summary>
        /// The key the lighting state manager knows the profile by.
        /// </summary>
        public string ID { get; }

        public string Name { get; }
    }
}
