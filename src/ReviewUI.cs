/*
 * Review panel type; both of its Unity hooks are empty.
 */
using UnityEngine;

public class ReviewUI : UIClass
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
