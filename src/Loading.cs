/*
 * Shows one copy of the juliett prefab at start, moved to (0,-5), shrunk to half size, tinted
 * green and drawn at sorting order 11.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{			
	public GameObject juliett;			//ジュリエットImg

	void Start(){
		GameObject ldimg;
		ldimg = (GameObject)Instantiate(juliett, new Vector2(-17, 0),Quaternion.identity);
		ldimg.transform.position= new Vector3(0,-5, 0);
		ldimg.transform.localScale /=2;
		ldimg.GetComponent<SpriteRenderer> ().sortingOrder = 11;
		ldimg.GetComponent<SpriteRenderer> ().color = Color.green;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
