/*
 * Exposes a settable SQLite-net connection and database file path that the table command contracts
 * receive.
 */
namespace FenlaNex
{
	public interface IDatabaseconnection
	{
		SQLite.SQLiteConnection SQLiteConnection { get; set; }

		string DatabasePath { get; set; }
	}
}
