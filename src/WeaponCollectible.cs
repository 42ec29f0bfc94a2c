using UnityEngine;

public class WeaponCollectible : MonoBehaviour {

	public int weaponType;
	private PlayerController thePlayer;

	// Use this for initialization
	void Start () {
		thePlayer = FindObjectOfType<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			// weaponType is passed as set on the pickup, before the pickup is destroyed.
			thePlayer.UpdateWeapon(weaponType);
			Destroy(gameObject);
		}
	}
}
