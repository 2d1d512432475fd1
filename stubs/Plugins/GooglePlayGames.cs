// Stand-in for Google Play Games: sign-in succeeds as a local player, achievements and scores are recorded, saved games keep the committed bytes in memory, and the real-time room keeps what the game sends while a test or the host hands in what the partner sends.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public interface IRealTimeListener
    {
        void OnRoomConnected(bool success);
        void OnMessageReceived(string senderId, byte[] data);
    }

    public class RealTimeRoom
    {
        public const string PartnerId = "partner";

        private IRealTimeListener _listener;

        // Host side: every message the game sent, in order.
        public readonly List<byte[]> Sent = new List<byte[]>();

        public List<string> Participants { get; } = new List<string>();

        // The invitation is accepted at once by one partner.
        public void CreateWithInvitationScreen(IRealTimeListener listener)
        {
            Connect(listener);
        }

        public void AcceptFromInbox(IRealTimeListener listener)
        {
            Connect(listener);
        }

        private void Connect(IRealTimeListener listener)
        {
            _listener = listener;
            Participants.Clear();
            Participants.Add(PlayGamesPlatform.Instance.LocalUserId);
            Participants.Add(PartnerId);
            listener.OnRoomConnected(true);
        }

        // Outside a room a message goes nowhere.
        public void SendMessageToAll(bool reliable, byte[] data)
        {
            if (_listener != null) Sent.Add(data);
        }

        // Host side: a message from the partner arrives.
        public void Receive(string senderId, byte[] data)
        {
            _listener?.OnMessageReceived(senderId, data);
        }
    }

    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        private bool _authenticated;

        public string LocalUserId
        {
            get { return "local-player"; }
        }

        // Host side: achievement steps and unlocks, and the best score of each board.
        public readonly Dictionary<string, int> Achievements = new Dictionary<string, int>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public byte[] SavedGame { get; private set; }

        public RealTimeRoom RealTime { get; } = new RealTimeRoom();

        public bool IsAuthenticated()
        {
            return _authenticated;
        }

        public void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
            callback?.Invoke(true);
        }

        public void IncrementAchievement(string id, int steps)
        {
            Achievements.TryGetValue(id, out int done);
            Achievements[id] = done + steps;
        }

        public void ReportScore(long score, string board)
        {
            if (!Scores.TryGetValue(board, out long best) || score > best) Scores[board] = score;
        }

        public void CommitSave(byte[] data)
        {
            SavedGame = (byte[])data.Clone();
        }

        // Host side: a fresh platform, as after a restart of the device.
        public static void Reset()
        {
            Instance = new PlayGamesPlatform();
        }
    }
}
