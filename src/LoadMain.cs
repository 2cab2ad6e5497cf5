/*
 * On start, opens the loading panel and runs its StartLoadScene coroutine on this object to load
 * the UI scene.
 */
using UnityEngine;

public class LoadMain : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartLoading ();
	}

	void StartLoading(){
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelLoading);
        StartCoroutine (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelLoading).GetComponent<PanelLoading> ().StartLoadScene( "UI",false,true));
	}
}
