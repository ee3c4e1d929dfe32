/*
 * Checks the local SQLite store on a fresh device. The first CheckAndInitialize reports an empty
 * error string through its callback and leaves exactly the six listed tables. A UserBlack row
 * written after that is then found. A second CheckAndInitialize on the same store again reports an
 * empty error.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Helper.Mobile.Data;
using Helper.Mobile.User;
using Xunit;

namespace Helper.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so TestDevice.Fresh runs before every test in
        /// this class.
        /// </summary>
        public DatabaseTests() => TestDevice.Fresh();

        [Fact]
        public void FirstStartCreatesEveryTableThenRowsGoInAndComeBack()
        {
            // CheckAndInitialize answers through a callback, so its error string goes into a
            // blocking collection that the test waits on for up to ten seconds.
            var results = new BlockingCollection<string>();
            Database.CheckAndInitialize(results.Add);
            Assert.True(results.TryTake(out var error, 10000));
            Assert.Equal("", error);

            var tables = new List<string>();
            using (var reader = Database.ExecuteReader("select name from sqlite_master where type='table' order by name"))
                while (reader.Read()) tables.Add(reader.GetString(0));
            // The query sorts by name, so the expected table names are in alphabetical order and
            // any extra or missing table fails the test.
            Assert.Equal(new[] { "DatabaseVersion", "NotifyMessage", "TaskNotify", "UserAlbum", "UserBadTag", "UserBlack" }, tables);

            var black = Guid.NewGuid();
            Assert.False(UserBlack.Exists(black));
            UserBlack.Insert(black);
            Assert.True(UserBlack.Exists(black));

            // the next start finds the database at its version
            Database.CheckAndInitialize(results.Add);
            Assert.True(results.TryTake(out error, 10000));
            Assert.Equal("", error);
        }
    }
}
