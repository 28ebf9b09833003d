using UnityEngine;

/// <summary>
/// A mission button holding its level number; Animate plays the Animation component fetched in
/// Start.
/// </summary>
public class ButtonScript : MonoBehaviour {
	
	public int levelNumber;
	
	public Transform position;
	Animation anim;
	public Transform numberSprites;
	public GameObject image;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Must not be called before Start has run, because anim is still null until then.
	/// </summary>
	void Animate(){
			anim.Play();
	}

	void SpriteChange(){
	}
}
