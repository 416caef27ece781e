/*
 * Routes one shared native YV12 callback to per-player decoders. The static constructor creates
 * the delegate and the player map, players are stored under their SDK player id, and OnYv12Data
 * looks up the id and forwards the plane pointers to the matching JvsYv12VideoDecoder. Unknown ids
 * and entries of any other type are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Playback.JvsYv12Decoder;
using Soft.SDK;

namespace App.Playback.JvsCallbacks
{
	internal class JvsCallbackRouter
	{
		/// <summary>
		/// A single static delegate instance, created once in the static constructor and reachable
		/// for the lifetime of the type.
		/// </summary>
		public static JVSSDK.CALLBACK_YV12_DATA yv12Callback;

		private static Dictionary<int, object> players;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RegisterPlayer(int playerId, object player)
		{
			// Registering an id that is already present replaces the stored player instead of
			// throwing.
			if (players.Keys.Contains(playerId))
			{
				players[playerId] = player;
			}
			else
			{
				players.Add(playerId, player);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UnregisterPlayer(int playerId)
		{
			if (players.Keys.Contains(playerId))
			{
				players.Remove(playerId);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnYv12Data(int playerId, IntPtr yPlane, IntPtr uPlane, IntPtr vPlane, uint yStride, uint uvStride)
		{
			if (players.Keys.Contains(playerId) && players[playerId] is JvsYv12VideoDecoder player)
			{
				player.ReorderToYv12(yPlane, uPlane, vPlane, yStride, uvStride);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static JvsCallbackRouter()
		{
			yv12Callback = OnYv12Data;
			players = new Dictionary<int, object>();
		}
	}
}
