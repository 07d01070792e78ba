/*
 * Singleton that spawns named effect prefabs from the Effect resource folder under its own
 * transform, and destroys them after a delay through a coroutine. The literal name "null" spawns
 * nothing, and a timeout of zero or less leaves the effect alive.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour {
	public static EffectManager I;

	void Awake(){
		I = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <param name="name">Name.</param>
	/// <param name="timeout">Timeout.</param>
	public void AddEffect(string name,Vector3 pos,float timeout=-1,bool is_local=true)
	{
		if(name=="null"){
			return;
		}
		GameObject go=Instantiate(Resources.Load("Effect/"+name)) as GameObject;
		go.transform.parent = this.transform;
		go.transform.localScale = Vector3.one;
		// When is_local is true, pos is taken relative to this manager's transform; otherwise it
		// is a world position.
		if(is_local){
			go.transform.localPosition = pos;
		}
		else{
			go.transform.position = pos;
		}
		if(timeout>0){
			StartCoroutine(autodelete(go,timeout));
		}
	}
	IEnumerator autodelete(GameObject g,float timeout)
	{
		yield return new WaitForSeconds(timeout);
		Destroy (g);
	}
}
