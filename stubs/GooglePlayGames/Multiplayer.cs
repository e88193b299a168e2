// Stand-in for the Google Play Games plugin: the real-time multiplayer server, one room in memory that tests drive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public interface RealTimeMultiplayerListener
	{
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnParticipantLeft(Participant participant);
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public class Participant
	{
		public string ParticipantId { get; }
		public string DisplayName { get; }

		public Participant(string participantId, string displayName)
		{
			ParticipantId = participantId;
			DisplayName = displayName;
		}
	}

	public class Invitation
	{
		public string InvitationId { get; }
		public Participant Inviter { get; }

		public Invitation(string invitationId, Participant inviter)
		{
			InvitationId = invitationId;
			Inviter = inviter;
		}
	}

	/// <summary>
	/// One room. No opponent joins by itself: a test adds one, connects the room and plays it.
	/// </summary>
	public class RealTimeMultiplayerClient
	{
		public const string SelfId = "p_self";

		private readonly Participant self = new Participant(SelfId, "Me");
		private readonly List<Participant> participants = new List<Participant>();
		private RealTimeMultiplayerListener listener;
		private bool connected;

		/// <summary>Test-facing: a copy of every SendMessageToAll payload, in order.</summary>
		public List<byte[]> SentPackets { get; } = new List<byte[]>();

		/// <summary>Test-facing: ids passed to DeclineInvitation, in order.</summary>
		public List<string> DeclinedInvitations { get; } = new List<string>();

		private void SetUpRoom(RealTimeMultiplayerListener roomListener, string screen)
		{
			listener = roomListener;
			participants.Clear();
			participants.Add(self);
			connected = false;
			if (screen != null)
			{
				UnityEngine.Debug.Log(screen);
			}
			listener.OnRoomSetupProgress(20f);
		}

		public void CreateQuickGame(int minOpponents, int maxOpponents, int variant, RealTimeMultiplayerListener roomListener)
		{
			SetUpRoom(roomListener, null);
		}

		public void CreateWithInvitationScreen(int minOpponents, int maxOpponents, int variant, RealTimeMultiplayerListener roomListener)
		{
			SetUpRoom(roomListener, "Invitation screen shown");
		}

		public void AcceptFromInbox(RealTimeMultiplayerListener roomListener)
		{
			SetUpRoom(roomListener, "Invitation inbox shown");
		}

		public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener roomListener)
		{
			SetUpRoom(roomListener, "Invitation " + invitationId + " accepted");
		}

		public Participant GetSelf()
		{
			return self;
		}

		public List<Participant> GetConnectedParticipants()
		{
			return participants.OrderBy(p => p.ParticipantId, StringComparer.Ordinal).ToList();
		}

		public Participant GetParticipant(string participantId)
		{
			return participants.Find(p => p.ParticipantId == participantId);
		}

		public void SendMessageToAll(bool reliable, byte[] data)
		{
			SentPackets.Add((byte[])data.Clone());
		}

		/// <summary>During setup reports OnRoomConnected(false), once connected OnLeftRoom; then the room is empty.</summary>
		public void LeaveRoom()
		{
			RealTimeMultiplayerListener roomListener = listener;
			bool wasConnected = connected;
			listener = null;
			participants.Clear();
			connected = false;
			if (roomListener == null)
			{
				return;
			}
			if (wasConnected)
			{
				roomListener.OnLeftRoom();
			}
			else
			{
				roomListener.OnRoomConnected(false);
			}
		}

		public bool IsRoomConnected()
		{
			return connected;
		}

		public void ShowWaitingRoomUI()
		{
			UnityEngine.Debug.Log("Waiting room shown");
		}

		public void DeclineInvitation(string invitationId)
		{
			DeclinedInvitations.Add(invitationId);
			UnityEngine.Debug.Log("Invitation " + invitationId + " declined");
		}

		/// <summary>Test-facing: an opponent joins the room being set up.</summary>
		public void AddParticipant(string participantId, string displayName)
		{
			participants.Add(new Participant(participantId, displayName));
		}

		/// <summary>Test-facing: the room is complete and the game begins.</summary>
		public void ConnectRoom()
		{
			if (listener == null)
			{
				throw new InvalidOperationException("No room is being set up.");
			}
			connected = true;
			listener.OnRoomConnected(true);
		}

		/// <summary>Test-facing: a reliable message from an opponent arrives.</summary>
		public void Deliver(byte[] data, string senderId)
		{
			if (listener != null)
			{
				listener.OnRealTimeMessageReceived(true, senderId, (byte[])data.Clone());
			}
		}

		/// <summary>Test-facing: an opponent's connection drops.</summary>
		public void DisconnectPeer(string participantId)
		{
			participants.RemoveAll(p => p.ParticipantId == participantId);
			if (listener != null)
			{
				listener.OnPeersDisconnected(new[] { participantId });
			}
		}
	}
}
