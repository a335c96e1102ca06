/*
 * Contract for obtaining a SQLiteConnection without depending on how it is created.
 */
using SQLite;

namespace SeltaVik
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }
}
