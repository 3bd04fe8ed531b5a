/*
 * Holds a fixed item table keyed by id and builds the items' prefab objects the first time one is
 * asked for. Battle.SkillRelease adds a row's expend to the user's EnergyCost, and row by column
 * is the footprint that GameMap.GetItemGrounds spreads round a target cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemData
{
	public int id;
	public int expend;
	public int occupied;
	public int row;
	public int column;

	public ItemData(int id, int expend, int occupied, int row, int column)
	{
		this.id = id;
		this.expend = expend;
		this.occupied = occupied;
		this.row = row;
		this.column = column;
	}
}

namespace GameData
{
	/// <summary>
	/// The item table and the items' prefabs.
	/// </summary>
	public class DataManger
	{
		/// <summary>
		/// In every row occupied equals row times column. For 2001, a 3 by 1 footprint at (0, 5)
		/// spans x from -1 to 1, and dropping the off-board cell leaves two cells. An id that is
		/// absent, such as 2007, makes GetItemData throw KeyNotFoundException.
		/// </summary>
		protected static readonly Dictionary<int, ItemData> Items = new Dictionary<int, ItemData> {
			{ 2001, new ItemData (2001, 20, 3, 3, 1) },
			{ 2002, new ItemData (2002, 10, 9, 3, 3) },
			{ 2003, new ItemData (2003, 30, 3, 3, 1) },
			{ 2004, new ItemData (2004, 10, 1, 1, 1) },
			{ 2005, new ItemData (2005, 30, 3, 1, 3) },
			{ 2006, new ItemData (2006, 50, 9, 3, 3) },
			{ 2008, new ItemData (2008, 20, 2, 2, 1) }
		};

		protected static GameObject m_Root;

		public static ItemData GetItemData(int id)
		{
			return Items [id];
		}

		public static GameObject GetItemObj(int id)
		{
			if (m_Root == null) {
				BuildPrefabs ();
			}
			return (GameObject)Resources.Load ("Items/" + id);
		}

		/// <summary>
		/// The prefabs in their plainest working form, under the inactive "Resources" root; the models
		/// of 2004 and 2008 and the effects are missing art, which Resources.Load leaves blank.
		/// </summary>
		static void BuildPrefabs()
		{
			m_Root = new GameObject ("Resources");
			// Made inactive before any prefab hangs under it, so the behaviours added below get no
			// Awake; only their clones wake.
			m_Root.SetActive (false);
			GameObject.DontDestroyOnLoad (m_Root);

			// Shared by 2003 and 2005; it lies outside their trees, so their clones keep pointing
			// at this one prefab.
			GameObject torpedoObj = Prefab ("Ammo/Torpedo");
			torpedoObj.AddComponent<Rigidbody> ();
			torpedoObj.AddComponent<torpedo> ();
			Prefab ("Ammo/NucleanBoomb").AddComponent<Rigidbody> ();

			Prefab ("Items/2001").AddComponent<item_Salvo> ();

			item_radar radar = Prefab ("Items/2002").AddComponent<item_radar> ();
			radar.RadarSweep = Child (radar.gameObject, "RadarSweep").transform;
			radar.RaderTarget = (GameObject)Resources.Load ("Effects/RaderTarget");

			item_Submarine submarine = Prefab ("Items/2003").AddComponent<item_Submarine> ();
			Child (submarine.gameObject, "Body");
			submarine.TorpedoObj = torpedoObj;

			TorpedoPlane torpedoPlane = Prefab ("Items/2005").AddComponent<TorpedoPlane> ();
			Child (torpedoPlane.gameObject, "Body").AddComponent<Animator> ();
			torpedoPlane.gameObject.AddComponent<AudioSource> ();
			// These parts are inside the prefab's tree, so a clone's array points at the clone's
			// own Wing and Tail.
			torpedoPlane.CrushObj = new GameObject[] { Child (torpedoPlane.gameObject, "Wing"), Child (torpedoPlane.gameObject, "Tail") };
			torpedoPlane.TorpedoObj = torpedoObj;

			nuclearPlane nuclear = Prefab ("Items/2006").AddComponent<nuclearPlane> ();
			// The plane flies 20 units over the board, where its bomb is dropped from.
			Child (nuclear.gameObject, "Body").transform.position = new Vector3 (0, 20, 0);
			GameObject smoke = Child (nuclear.gameObject, "BrokenSmoke");
			smoke.SetActive (false);
			nuclear.BrokenSmoke = new GameObject[] { smoke };
		}

		static GameObject Prefab(string path)
		{
			return Child (m_Root, path);
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject obj = new GameObject (name);
			obj.transform.parent = parent.transform;
			return obj;
		}
	}
}
