using UnityEngine;

public class DrawStat : MonoBehaviour {

	public GameObject pointsHolder;

	
	void Start () {
	
	}

	//draw default points and upgrade points by moving the child points to the front
	//child 0, upgrade point
	//child 1, default point
	public void Set(int defaultPoints,int upgradePoints,int maximumStats)
	{
		// Every point's two sprites are first pushed 0.1 units back, so that points from an
		// earlier call do not stay visible.
		for(int i=0;i<pointsHolder.transform.childCount;i++)
		{
			//set all points back
			pointsHolder.transform.GetChild(i).GetChild(0).localPosition=Vector3.zero+Vector3.forward*0.1f;
			pointsHolder.transform.GetChild(i).GetChild(1).localPosition=Vector3.zero+Vector3.forward*0.1f;
			pointsHolder.transform.GetChild(i).transform.GetComponent<SpriteRenderer>().color=new Color(1.0f,1.0f,1.0f,1.0f);
		}

		//draw default points
		for(int i=0;i<defaultPoints;i++)
		{
			// A point shows by moving its sprite one unit forward. Default points fill the first
			// slots and upgrade points follow right after, so their sum must not exceed
			// childCount.
			pointsHolder.transform.GetChild(i).GetChild(1).position-=Vector3.forward;
		}

		//draw upgrade points
		for(int i=defaultPoints;i<upgradePoints+defaultPoints;i++)
		{
			pointsHolder.transform.GetChild(i).GetChild(0).position-=Vector3.forward;
		}

		//block usage of boosted points
		for(int i=maximumStats;i<pointsHolder.transform.childCount;i++)
		{
			// Slots from maximumStats onward are dimmed to alpha 0.255 to show that they cannot be
			// used.
			pointsHolder.transform.GetChild(i).transform.GetComponent<SpriteRenderer>().color=new Color(1.0f,1.0f,1.0f,0.255f);
		}
	}

}
