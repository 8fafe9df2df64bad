/*
 * On Awake, gives each wall a bridge count from its distance to the next wall. It then gives each
 * wall a starting index equal to the running total of the counts before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemeManager : MonoBehaviour {

	public List<WallController> Wall;

	
	void Awake()
	{
		// The counts must exist before the running total is built.
		PopulateNumberOfBridge();
		PopulateBridgeStartingIndex();
	}

	void PopulateBridgeStartingIndex()
	{
		int currentIndex = 0;
		for (int i = 0; i < Wall.Count; i++) {
			var wall = Wall[i];
			// Counts of 7 and 5 give starting indices 0, 7 and 12.
			wall.StartingBridgeIndex = currentIndex;
			currentIndex += wall.NumberOfBridges;
		}
	}

	void PopulateNumberOfBridge()
	{
		for (int i = 0; i < Wall.Count - 1; i++) {
			var currentWall = Wall [i];
			var nextWall = Wall [i + 1];

			Vector3 difference = nextWall.transform.position - currentWall.transform.position;
			if (currentWall.Direction == 0 || currentWall.Direction == 180) {
				// Walls 10 apart along z give 10 - 3 = 7 bridges. The last wall has no next wall
				// and keeps its own count.
				currentWall.NumberOfBridges = (int)Mathf.Abs (difference.z) - 3;
			} else if (currentWall.Direction == 90 || currentWall.Direction == 270) {
				currentWall.NumberOfBridges = (int)Mathf.Abs (difference.x) - 3;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
