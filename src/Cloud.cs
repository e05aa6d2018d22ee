/*
 * Scrolls a cloud layer. Start fills the span from startPosition to endPosition with clouds spaced
 * 5 to 9 units apart. Each new cloud is parented to the previous one, so moving only the first
 * cloud carries the whole chain. When the first cloud passes startPosition it is destroyed and a
 * new one is added at endPosition.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cloud : GameClass 
{
	public Sprite[] cloudTypes;

	public Transform cloudTemplate;
	public float startPosition; 
	public float endPosition;
	float distance;
	public Transform holder;

	public List<Transform> activeCloud = new List<Transform>();

	public float speed;

	void Start()
	{
		//Create Clouds
		distance = startPosition;
		while(distance < endPosition)
		{
			distance = distance + Random.Range(5, 10);
			GenerateCloud(new Vector2(distance, 0));
		}
	}

	public void GenerateCloud(Vector2 position)
	{
		// The height is a random float between the holder's y and 2 units above it. After
		// parenting, the local z is reset to 0.
		Transform newCloud = Instantiate(cloudTemplate, position + new Vector2(0, Random.Range(holder.position.y, holder.position.y + 2)), Quaternion.identity);
		newCloud.GetComponent<SpriteRenderer>().sprite = cloudTypes[Random.Range(0, cloudTypes.Length)];
		//Parent The Cloud
		if(activeCloud.Count > 0)
		{
			newCloud.SetParent(activeCloud[activeCloud.Count - 1]);
		}
		else
		{
			newCloud.SetParent(holder);
		}
		newCloud.localPosition = new Vector3(newCloud.localPosition.x, newCloud.localPosition.y, 0);

		//Add cloud to list
		activeCloud.Add(newCloud);
	}

	void LateUpdate()
	{
		//Move Clouds
		activeCloud[0].Translate(Vector2.left * Time.deltaTime * speed);

		//Check if cloud is behind
		if(activeCloud[0].position.x < startPosition)
		{
			DecoupleClouds();
		}
	}

	/// <summary>
	/// The second cloud is reparented to the holder before the first is destroyed, because
	/// destroying a parent would also destroy the rest of the chain. This needs at least two clouds
	/// in the list.
	/// </summary>
	public void DecoupleClouds()
	{
		//Decouple second cloud from first
		activeCloud[1].SetParent(holder);

		//Destroy First
		Transform oldCloud = activeCloud[0];
		activeCloud.RemoveAt(0);
		Destroy(oldCloud.gameObject);

		//Generate new Cloud
		GenerateCloud(new Vector2(endPosition, 0)); 
	}
}
