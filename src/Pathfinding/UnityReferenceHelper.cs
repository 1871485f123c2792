/*
 * Gives each object in the scene a stored GUID string. The string is created when empty and made
 * again when another helper already holds the same value, in edit mode as well as in play.
 */
using UnityEngine;
using Pathfinding.Util;

namespace Pathfinding
{
	[ExecuteInEditMode]
	public class UnityReferenceHelper : MonoBehaviour
	{
        [HideInInspector]
        [SerializeField]
		private string guid;

		public string GetGUID()
		{
			return guid;
		}

        public void Awake()
		{
            Reset();
		}

		public void Reset()
		{
			if (guid == null || guid == string.Empty)
			{
				guid = Guid.NewGuid().ToString();
				Debug.Log("Created new GUID - " + guid);
			}
			// Ensure no other object has the same ID
			else
			{
				foreach(UnityReferenceHelper helper in Object.FindObjectsOfType(typeof(UnityReferenceHelper)) as UnityReferenceHelper[])
				{
					// On a clash this object takes a new GUID and stops scanning. The new value is
					// not checked again against the rest.
					if (helper != this && guid == helper.guid)
					{
						guid = Guid.NewGuid().ToString();
						Debug.Log("Created new GUID - " + guid);
						break;
					}
				}
			}
		}
	}
}
