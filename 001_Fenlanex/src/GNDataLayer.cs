namespace FenlaNex
{
    /// <summary>
    /// Gn DataLayer
    /// </summary>
    public static class GNDataLayer
    {
        /// <summary>
        /// Gets the new.
        /// </summary>
        /// <returns>A new data layer.</returns>
        public static DataLayer GetNew()
        {
            // Each call returns a separate DataLayer, so every caller holds its own.
            return new DataLayer();
        }
    }
}
