/*
 * One serializable value holding player, map, pet and mount ids.
 */
using UnityEngine;


namespace RunProject
{
    [System.Serializable]
	public struct TransData{
		public int playerId;
		public int mapId;
		public int petId;
		public int mountId;
	}
}
