using System;
using Assets.Scripts;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DBManagerTests : GameTest
    {
        [Fact]
        public void SaveProgressInsertsThenUpdatesThePlayersSave()
        {
            new DBManager().SaveProgress(3, "first");
            int id = PlayerPrefs.GetInt("PlayerSaveId");
            Assert.Equal("first", new DBManager().GetSaveById(id));

            var db = new DBManager();
            db.SaveProgress(4, "second");
            Assert.Equal("second", db.GetSaveById(id));
        }

        [Fact]
        public void GetSaveReturnsAnotherPlayersSaveNeverTheOwn()
        {
            string mine = "mine " + Guid.NewGuid();
            new DBManager().SaveProgress(9, "other player");
            PlayerPrefs.DeleteKey("PlayerSaveId");
            var db = new DBManager();
            db.SaveProgress(1, mine);

            for (int i = 0; i < 5; i++)
            {
                string save = db.GetSave();
                Assert.NotEqual(string.Empty, save);
                Assert.NotEqual(mine, save);
            }
        }
    }
}
