namespace LormeTix
{
    /// <summary>
    /// Plain name and id pair. Both start null until set.
    /// </summary>
    class Item
    {
        private string _Name;
        /// <summary>
        /// Name of Item
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Id;
        /// <summary>
        /// Id of Item
        /// </summary>
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }


    }
}
