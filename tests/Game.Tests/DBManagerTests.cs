/*
 * Checks DBManager against the game_saves table in the MySQL database named by
 * DB_CONNECTION_STRING. A first SaveProgress inserts a row and keeps its id in the PlayerSaveId
 * preference, and later saves update that row. GetSave must hand back another player's save and
 * never the caller's own. Each test deletes the rows it wrote.
 */
using System;
using Assets.Scripts;
using MySql.Data.MySqlClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DBManagerTests : GameTest
    {
        // The rows a test wrote go, so that no other player visits a row that holds no save.
        private static void DeleteRows(params int[] saveIds)
        {
            using (var db = new MySqlConnection(Environment.GetEnvironmentVariable("DB_CONNECTION_STRING")))
            {
                db.Open();
                foreach (int id in saveIds)
                {
                    var delete = new MySqlCommand("delete from game_saves where save_id = @id", db);
                    delete.Parameters.AddWithValue("@id", id);
                    delete.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void SaveProgressInsertsThenUpdatesThePlayersSave()
        {
            new DBManager().SaveProgress(3, "first");
            int id = PlayerPrefs.GetInt("PlayerSaveId");
            Assert.Equal("first", new DBManager().GetSaveById(id));

            var db = new DBManager();
            db.SaveProgress(4, "second");
            Assert.Equal("second", db.GetSaveById(id));
            DeleteRows(id);
        }

        [Fact]
        public void GetSaveReturnsAnotherPlayersSaveNeverTheOwn()
        {
            string mine = "mine " + Guid.NewGuid();
            new DBManager().SaveProgress(9, "other player");
            int other = PlayerPrefs.GetInt("PlayerSaveId");
            // Deleting the key makes the next SaveProgress insert a second row, so the table holds
            // both another player's save and this one.
            PlayerPrefs.DeleteKey("PlayerSaveId");
            var db = new DBManager();
            db.SaveProgress(1, mine);

            for (int i = 0; i < 5; i++)
            {
                string save = db.GetSave();
                Assert.NotEqual(string.Empty, save);
                // The own save is made unique with a new Guid, so a match could only be this row.
                // Five calls are made to check repeated picks.
                Assert.NotEqual(mine, save);
            }
            DeleteRows(other, PlayerPrefs.GetInt("PlayerSaveId"));
        }
    }
}
