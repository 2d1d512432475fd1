/*
 * Runs a two-player session over the Play Games real-time API. It signs the player in, then opens
 * or accepts a room through the platform's invitation screens, and on connection records the
 * result and hides the lobby. Every outgoing message goes through Send, which writes a kind byte
 * ahead of the payload and broadcasts it to all participants. Incoming bytes are read back in the
 * order they were written and routed either to the update listener or to the game manager's JSON
 * handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Assets.Scripts.Controllers;
using Assets.Scripts.WorkWithFiles;
using GooglePlayGames;

namespace Assets.Scripts.Multiplayer
{
    public enum MultiplayerMode
    {
        Host,
        Slave
    }

    /// <summary>
    /// Receives the partner's position, animation and action updates.
    /// </summary>
    public interface MPUpdateListener
    {
        void UpdateReceived(string senderId, float posX, float posY, float posZ, float rotX, float rotY, float rotZ);
        void AnimationUpdateReceived(string senderId, int animationType);
        void ActionUpdateReceived(string senderId, int actionType, int targetObjectId);
    }

    /// <summary>
    /// The lobby view, told how joining goes.
    /// </summary>
    public interface MPLobbyListener
    {
        void SetLobbyStatusMessage(string message);
        void HideLobby();
    }

    public class Participant
    {
        public string ParticipantId;
    }

    /// <summary>
    /// A two-player game in a Play Games real-time room. Each message starts with one byte of its
    /// kind: 'U' position and rotation, 'A' animation, 'C' action, 'J' an encrypted world message.
    /// </summary>
    public class MultiplayerController : IRealTimeListener
    {
        private readonly GameManager _gameManager;

        /// <summary>
        /// Write-only from outside; OnMessageReceived calls it for every 'U', 'A' and 'C' message.
        /// </summary>
        public MPUpdateListener UpdateListener { private get; set; }
        /// <summary>
        /// Every use is behind a null check, so the lobby may be left unset.
        /// </summary>
        public MPLobbyListener LobbyListener { private get; set; }

        public bool LocalMpGameWasStarted { get; private set; }

        public MultiplayerController(GameManager gameManager)
        {
            _gameManager = gameManager;
        }

        public bool IsAuthenticated()
        {
            return PlayGamesPlatform.Instance.IsAuthenticated();
        }

        public void TrySilentSignIn()
        {
            // The outcome reaches the lobby through the callback as a status key; the method
            // itself returns nothing.
            PlayGamesPlatform.Instance.Authenticate(success =>
            {
                if (LobbyListener != null)
                {
                    LobbyListener.SetLobbyStatusMessage(success ? "signed_in" : "sign_in_failed");
                }
            });
        }

        public void StartFriendsInvitation()
        {
            // Passing this makes the controller the room's listener, so OnRoomConnected and
            // OnMessageReceived are called back on it.
            PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(this);
        }

        public void AcceptFriendInvite()
        {
            PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(this);
        }

        public string GetMyParticipantId()
        {
            return PlayGamesPlatform.Instance.LocalUserId;
        }

        public List<Participant> GetAllPlayers()
        {
            return PlayGamesPlatform.Instance.RealTime.Participants.Select(id => new Participant { ParticipantId = id }).ToList();
        }

        public void SendMyUpdate(float x, float y, float z, float rx, float ry, float rz)
        {
            // A 'U' message is one kind byte followed by six 4-byte floats, 25 bytes in all, and
            // it is sent with reliable set to false.
            Send('U', writer =>
            {
                // The order x, y, z, rx, ry, rz must match the six ReadSingle calls in
                // OnMessageReceived.
                foreach (var value in new[] { x, y, z, rx, ry, rz })
                {
                    writer.Write(value);
                }
            }, false);
        }

        public void SendEncryptedJsonMessage(string json)
        {
            // The encrypted text is written as a length-prefixed string, which the receiver reads
            // back with ReadString; this kind is sent reliably.
            Send('J', writer => writer.Write(AES.Encrypt(json, string.Empty)), true);
        }

        private void Send(char kind, Action<BinaryWriter> write, bool reliable)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream, Encoding.UTF8))
            {
                // The kind byte goes first so the receiver can choose the layout before reading
                // anything else; narrowing the char to a byte keeps the ASCII kind letters intact.
                writer.Write((byte)kind);
                write(writer);
                // Flushed before ToArray so that every byte written is in the stream.
                writer.Flush();
                PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, stream.ToArray());
            }
        }

        public void OnRoomConnected(bool success)
        {
            // A failed connection leaves LocalMpGameWasStarted false, but the lobby is hidden
            // either way.
            LocalMpGameWasStarted = success;
            if (LobbyListener != null)
            {
                LobbyListener.HideLobby();
            }
        }

        public void OnMessageReceived(string senderId, byte[] data)
        {
            using (var reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8))
            {
                // An unknown kind byte matches no case, so the message is dropped.
                switch ((char)reader.ReadByte())
                {
                    case 'U':
                        // C# evaluates arguments left to right, so the six reads take the floats
                        // in the order SendMyUpdate wrote them.
                        UpdateListener.UpdateReceived(senderId, reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(),
                            reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        break;
                    case 'A':
                        UpdateListener.AnimationUpdateReceived(senderId, reader.ReadInt32());
                        break;
                    case 'C':
                        // The action type comes first, then the target object id, each as a 4-byte
                        // integer.
                        UpdateListener.ActionUpdateReceived(senderId, reader.ReadInt32(), reader.ReadInt32());
                        break;
                    case 'J':
                        // Reads the length-prefixed string, decrypts it and passes the JSON to the
                        // game manager's message handler.
                        _gameManager.JsonMessagesManager.JsonMessageReceived(AES.Decrypt(reader.ReadString(), string.Empty));
                        break;
                }
            }
        }
    }
}
