/*
 * Table name and link column names; KnowledgeCenterDB reads and clears this table by TableName.
 */
namespace FenlaNex
{
    public static class ConstKnowledgeCenter
    {
        public const string TableName = "KnowledgeCenter";
        public const string URLLearn = "urllearn";
        public const string URLPrivacyPolicy = "urlprivacypolicy";
        public const string URLDataPolicy = "urldatapolicy";
        /// <summary>
        /// The value is "urltermsfuse", not a lower-cased copy of the member name.
        /// </summary>
        public const string URLTermsOfUse = "urltermsfuse";
    }
}
