using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ResManager : MonoBehaviour {
	/// <summary>
	/// Start has an empty body, so this component does nothing at runtime.
	/// </summary>
	void Start () 
	{
		
	}
}
