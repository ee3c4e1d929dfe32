/*
 * Pairs SQL text with its parameters; with no parameters passed, the params array is empty, not
 * null.
 */
using Mono.Data.Sqlite;

namespace Helper.Mobile.Data
{
    public sealed class TransactionCommand
    {
        public TransactionCommand(string commandText, params SqliteParameter[] parameters)
        {
            CommandText = commandText;
            Parameters = parameters;
        }

        public string CommandText { get; set; }

        public SqliteParameter[] Parameters { get; set; }
    }
}
