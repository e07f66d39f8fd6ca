namespace FenlaNex
{
    /// <summary>
    /// IDelete interface
    /// </summary>
    public interface IDelete
    {
        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="_Idatabaseconnection">The idatabaseconnection.</param>
        /// <returns>Interger value</returns>
        int Execute(IDatabaseconnection _Idatabaseconnection);
    }
}
