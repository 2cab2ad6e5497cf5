/*
 * Gives each panel in panelRTFs its own sorting band so that panels, and the renderers inside
 * them, draw in array order. SetChangeRendersDepth reuses the recorded order for renderers set
 * later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


	public class UIDepth : MonoBehaviour {
	public static UIDepth self;
	//存储页面的
	public RectTransform[] panelRTFs;

	public Dictionary<RectTransform,int> panelRenderOrderDic = new Dictionary<RectTransform, int >();
		
	void Awake () {
		self = this;

	}


	void Start () {
		for (int i = 0; i < panelRTFs.Length; i++) {
			//有个页面，会有一个Canvas


		
			var canvas = panelRTFs [i].GetComponent<Canvas> ();

			if (panelRTFs [i].GetComponent<GraphicRaycaster> () == null) {
				panelRTFs [i].gameObject.AddComponent<GraphicRaycaster> ();

			}

			canvas.overrideSorting = true;
			// Panel i gets canvas order 2i and its renderers get 2i+1. For index 3 that is 6 and
			// 7, so its renderers draw over their own canvas but under panel 4's canvas at 8.
			canvas.sortingOrder = 2 * i;

			var renders = panelRTFs [i].GetComponentsInChildren<Renderer> (true);
			int renderOrder = 2 * i + 1;
			
			for (int j = 0; j<renders.Length;j++) {
				renders [j].sortingOrder=renderOrder;

			}

			panelRenderOrderDic.Add (panelRTFs[i], renderOrder);
		
		}
	}

	/// <summary>
	/// Throws if panelRTF was not in panelRTFs or Start has not run yet.
	/// </summary>
	public void SetChangeRendersDepth (RectTransform panelRTF, Renderer[]renders) {

		//得到渲染的页面的层级
		int renderDepth = panelRenderOrderDic [panelRTF];
		for (int i = 0; i < renders.Length; i++) {
			renders [i].sortingOrder = renderDepth;
		}
	}



}
