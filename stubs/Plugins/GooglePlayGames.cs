// Stand-in for Google Play Games: sign-in succeeds as a local player, achievements and scores are recorded, saved games keep the committed bytes in memory, and the real-time room keeps what the game sends while a test or the host hands in what the partner sends; with PLAYGAMES_ROOM naming a folder, that folder is a room that joins two starts on this machine, connected once both are in it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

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
        private string _ownFile;
        private string _partnerFile;
        private long _read;

        // Host side: every message the game sent, in order.
        public readonly List<byte[]> Sent = new List<byte[]>();

        public List<string> Participants { get; } = new List<string>();

        // The invitation is accepted at once by one partner.
        public void CreateWithInvitationScreen(IRealTimeListener listener)
        {
            Connect(listener, "host", "guest");
        }

        public void AcceptFromInbox(IRealTimeListener listener)
        {
            Connect(listener, "guest", "host");
        }

        // In a room folder each side appends what it sends to its own file, one message a line, and reads the other's file; the
        // host starts the room afresh, and the room is connected, with its partner, once the other side's file is there. A guest
        // that finds no host is not connected. Without a folder the partner is there at once.
        private void Connect(IRealTimeListener listener, string own, string partner)
        {
            string folder = Environment.GetEnvironmentVariable("PLAYGAMES_ROOM");
            if (own == "guest" && !string.IsNullOrEmpty(folder) && !File.Exists(Path.Combine(folder, partner)))
            {
                listener.OnRoomConnected(false);
                return;
            }
            _listener = listener;
            Participants.Clear();
            Participants.Add(PlayGamesPlatform.Instance.LocalUserId);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
                _ownFile = Path.Combine(folder, own);
                _partnerFile = Path.Combine(folder, partner);
                _read = 0;
                File.WriteAllText(_ownFile, "");
                if (own == "host") File.Delete(_partnerFile);
                var link = new GameObject("PlayGamesRoom");
                UnityEngine.Object.DontDestroyOnLoad(link);
                link.AddComponent<RoomLink>().Room = this;
                return;
            }
            Participants.Add(PartnerId);
            listener.OnRoomConnected(true);
        }

        // Outside a room a message goes nowhere.
        public void SendMessageToAll(bool reliable, byte[] data)
        {
            if (_listener == null) return;
            Sent.Add(data);
            if (_ownFile != null) File.AppendAllText(_ownFile, Convert.ToBase64String(data) + "\n");
        }

        // The partner's whole lines written since the last look arrive as its messages, from the look after the connection on.
        internal void ReadPartner()
        {
            if (!File.Exists(_partnerFile)) return;
            if (!Participants.Contains(PartnerId))
            {
                Participants.Add(PartnerId);
                _listener.OnRoomConnected(true);
                return;
            }
            string text;
            using (var stream = new FileStream(_partnerFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (stream.Length < _read) _read = 0;
                stream.Position = _read;
                text = new StreamReader(stream).ReadToEnd();
            }
            text = text.Substring(0, text.LastIndexOf('\n') + 1);
            _read += text.Length;
            foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries)) Receive(PartnerId, Convert.FromBase64String(line));
        }

        // Host side: a message from the partner arrives.
        public void Receive(string senderId, byte[] data)
        {
            _listener?.OnMessageReceived(senderId, data);
        }
    }

    // Looks into the room folder each frame.
    internal class RoomLink : MonoBehaviour
    {
        internal RealTimeRoom Room;

        private void Update()
        {
            Room.ReadPartner();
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
