/*
 * Acts as the edge sensor that drives level streaming: marker colliders on scrolling segments hit
 * it, and the marker's name and tag pick a LevelGenerator call. SpawnTriggerer markers request the
 * next prop, cloud or second-layer segment, EndTriggerer markers despawn the previous one, and End
 * and Start markers start a prop image fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class EdgeController : MonoBehaviour {

	static Dictionary<string,int> curProp = new Dictionary<string, int>();
	static Dictionary<string,int> curCloud = new Dictionary<string, int>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Colliders with any other name, or a matching name but another tag, are ignored.
		if(other.name == "SpawnTriggerer")
		{
			switch(other.tag)
			{
			case "Prop":
				LevelGenerator.Instance.GenerateProp(1);
				break;
			case "Cloud":
				LevelGenerator.Instance.GenerateCloud(1);
				break;
			case "Second":
				LevelGenerator.Instance.GenerateSecond(1);
				break;
			}
		}
		else if (other.name == "EndTriggerer")
		{
			switch(other.tag)
			{
			case "Prop":
				LevelGenerator.Instance.SleepProp();
				break;
			case "Cloud":
				LevelGenerator.Instance.SleepCloud();
				break;
			case "Second":
				LevelGenerator.Instance.SleepSecond();
				break;
			}
		}
		else if (other.name == "End")
		{
			LevelGenerator.Instance.EndImage_A();
		}
		else if (other.name == "Start")
		{
			LevelGenerator.Instance.StartImage_A();
		}
	}
}
