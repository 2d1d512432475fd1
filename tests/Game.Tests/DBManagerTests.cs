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

            new DBManager().SaveProgress(4, "second");
            Assert.Equal("second", new DBManager().GetSaveById(id));
        }

        [Fact]
        public void GetSaveReturnsAnotherPlayersSaveNeverTheOwn()
        {
            PlayerPrefs.SetInt("PlayerSaveId", 0);
            new DBManager().SaveProgress(9, "other player");
            PlayerPrefs.DeleteKey("PlayerSaveId");
            new DBManager().SaveProgress(1, "mine");

            for (int i = 0; i < 5; i++)
            {
                string save = new DBManager().GetSave();
                Assert.NotEqual(string.Empty, save);
                Assert.NotEqual("mine", save);
            }
        }
    }
}
