using GooglePlayGames;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// The cloud save of Play Games: the bytes last saved there.
    /// </summary>
    public class GooglePlayServicesController
    {
        public byte[] SaveData
        {
            get { return PlayGamesPlatform.Instance.SavedGame; }
        }

        public void SaveGame(byte[] data)
        {
            PlayGamesPlatform.Instance.CommitSave(data);
        }
    }
}
