/*
 * String constants naming the UploadDocuments table and its customer ID, file name, type and
 * customer name columns.
 */
using System;
namespace Fenlanex
{
	public static class ConstUploadDocuments
	{
		public const string TableName = "UploadDocuments";

		public const string CustomerID = "customerid";

		public const string FileName = "filename";

		public const string Type = "type";

		public const string CustomerName = "customername";
	}
}
