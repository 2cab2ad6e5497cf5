/*
 * Pools prefab copies by name. init reads prefab paths from the PrefabName text asset, one per
 * line, gives each a TargetClass with its own parent object under this pool, and keys it by the
 * text after the last "/". After PreSpawnDelaytime, Update fills each target up to PreSpawnNum
 * hidden copies, PreSpawnNumWithFrame steps per frame. Spawn hands out an inactive copy, so init
 * must run before any Spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;

/**
 * 複雑なもの予め生成し、使いまわす
 * 数を決めてスタートで生成する（最大数不明な場合使用しない）
 * 数が足りない場合は補える（問題できないように）
 * アクティブでないオジェクトまで探し出し再生皂る仕組み
 * 
 */
public class ResourcePool : MonoBehaviour
{
	static ResourcePool _instance = null;
	Transform ThisTF;
	public bool IsDontDestroyOnLoad = true;
	bool IsRectTransform = false;
	[NonSerialized]
	public float PreSpawnDelaytime = 0;
	[NonSerialized]
	public int PreSpawnNumWithFrame = 1;//毎フレーム生成する数
	TargetClass[] _Targets;
	List<string> prefabNames;
	Dictionary<string, int> TargetDic = new Dictionary<string, int>();
	int CurPreSpawnNumWithFrame = 0;//毎フレーム生成する数
	int CurPreSpawnTargetsI = 0;
	bool IsPreSpawn = false;
	public static ResourcePool Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (ResourcePool)FindObjectOfType(typeof(ResourcePool));
				if (_instance == null)
				{
					GameObject obj = new GameObject();
					_instance = obj.AddComponent<ResourcePool>();
					obj.name = typeof(ResourcePool).ToString();
				}
			}
			return _instance;
		}
	}
	void Awake()
	{
		if (IsDontDestroyOnLoad)
		{
			DontDestroyOnLoad(this.gameObject);
		}
		ThisTF = transform;
	}
	/// <summary>
	/// Dictionary.Add throws on a repeated key, so calling init twice, or two lines ending in the
	/// same name, fails.
	/// </summary>
	public void init()
	{
		GetListFile();
		_Targets = new TargetClass[prefabNames.Count];
		for (int i = 0; i < _Targets.Length; i++)
		{
			_Targets[i] = new TargetClass();
			// The parent is named with the full line because SetAddObj loads "Prefab/" plus that
			// name, so lines are paths under Resources/Prefab.
			_Targets[i].ObjParentTF = new GameObject(prefabNames[i]).transform;
			_Targets[i].ObjParentTF.SetParent(ThisTF);
			// Key is the last path segment, e.g. "UI/Coin" is found by an object named "Coin".
			TargetDic.Add(prefabNames[i].GetSubString("/"), i);
		}
		StartCoroutine(StartPreSpawn(PreSpawnDelaytime));
	}
	void GetListFile()
	{
		prefabNames = new List<string>();
		TextAsset text = Resources.Load<TextAsset>("PrefabName");
		StringReader sr = new StringReader(text.text);
		string line = sr.ReadLine();
		while (line != null)
		{
			prefabNames.Add(line);
			line = sr.ReadLine();
		}
		sr.Close();
		sr.Dispose();
	}
	IEnumerator StartPreSpawn(float delayTime)
	{
		yield return new WaitForSeconds( delayTime);
		IsPreSpawn = true;
	}
	void Update()
	{
		if (IsPreSpawn)
		{
			CurPreSpawnNumWithFrame = 0;
			// Each pass either adds one copy or moves to the next target, and both use the frame
			// budget; with PreSpawnNum 2 and one step per frame, frames 1 and 2 add copies and
			// frame 3 advances.
			while (CurPreSpawnNumWithFrame < PreSpawnNumWithFrame)
			{
				if (_Targets[CurPreSpawnTargetsI].SpawnObjs.Count < _Targets[CurPreSpawnTargetsI].PreSpawnNum)
				{
					_Targets[CurPreSpawnTargetsI].SetAddObj(IsRectTransform);
				}
				else
				{
					CurPreSpawnTargetsI++;
					if (CurPreSpawnTargetsI >= _Targets.Length)
					{
						IsPreSpawn = false;
						return;
					}
				}
				CurPreSpawnNumWithFrame++;
			}
		}
	}
	public Transform Spawn(GameObject obj,Vector3 pos, Quaternion rot)
	{
		// Names not in the list are instantiated directly and are not pooled.
		if (TargetDic.ContainsKey(obj.name))
		{
			return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, null,IsRectTransform);
		}
		else
		{
			return Instantiate(obj, pos, rot).transform;
		}
	}
	/// <summary>
	/// No fallback here: a name missing from TargetDic throws KeyNotFoundException.
	/// </summary>
	public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot, Transform parentTF)
	{
		return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, parentTF, IsRectTransform);
	}
	//指定しての親テンプレート設置は可能だが、再生する場合は必ず親テンプレート内にする。（指定できない）
	[Serializable]
	public class TargetClass
	{
		GameObject Obj;
		[NonSerialized]
		public List<GameObject> SpawnObjs = new List<GameObject>();
		[NonSerialized]
		public Transform ObjParentTF;
		GameObject TempObj;
		int CurI = 0;
		int StartI = 0;
		public int PreSpawnNum = 2;
		public void SetAddObj( bool isRTF)
		{
			if (Obj == null)
			{
				Obj = Resources.Load("Prefab/" + ObjParentTF.name) as GameObject;
			}
			TempObj = GameObject.Instantiate(Obj);
			TempObj.name = TempObj.name + SpawnObjs.Count;
			SetParent(TempObj.transform, ObjParentTF,isRTF);
			SpawnObjs.Add(TempObj);
			TempObj.SetActive(false);
		}
		/// <summary>
		/// Rebuilds a destroyed entry in place so list indices stay stable.
		/// </summary>
		Transform FixMissObj(int SpawnObjsI,bool isRTF)
		{
			TempObj = GameObject.Instantiate(Obj);
			TempObj.name = TempObj.name + SpawnObjsI;
			SetParent(TempObj.transform, ObjParentTF,isRTF);
			TempObj.SetActive(false);
			SpawnObjs[SpawnObjsI] = TempObj;
			return SpawnObjs[SpawnObjsI].transform;
		}
		public Transform GetSpawn(Vector3 pos, Quaternion rot,Transform parentTF,bool isRTF)
		{
			Transform tempTF = GetHideTF( isRTF);
			// With isRTF true, a reparent below keeps local values, so this world position is not
			// kept when the parent changes.
			tempTF.position = pos;
			tempTF.rotation = rot;
			if (parentTF == null)
			{
				if (tempTF.parent != ObjParentTF)
				{
					SetParent(tempTF, ObjParentTF, isRTF);
				}
			}
			else
			{
				SetParent(tempTF, parentTF, isRTF);
			}

			tempTF.gameObject.SetActive(true);
				return tempTF;
		}

		void SetParent(Transform selfTF, Transform parentTF, bool isRTF)
		{
			if (isRTF)
			{
				selfTF.SetParent(parentTF, false);
			}
			else
			{
				selfTF.SetParent(parentTF);
			}
		}
		/// <summary>
		/// Scans from CurI to the end, then from 0 up to the start point, returning the first
		/// inactive copy or rebuilding the first destroyed one, leaving CurI just past it; with
		/// three copies, CurI 2 and only copy 0 inactive, it returns copy 0 and CurI becomes 1.
		/// </summary>
		Transform GetHideTF(bool isRTF)
		{
			StartI = CurI;
			while (CurI < SpawnObjs.Count)
			{
				if (SpawnObjs[CurI])
				{
					if (!SpawnObjs[CurI].activeInHierarchy)
					{
						CurI++;
						return SpawnObjs[CurI - 1].transform;
					}
				}
				else//确认当前对象存在
				{
					CurI++;
					return FixMissObj(CurI - 1,isRTF);
				}
				CurI++;			
			}
			CurI = 0;
			while (CurI < StartI)
			{
				// SetHideAll can shrink the list, so StartI may lie past its end.
				if (CurI < SpawnObjs.Count)
				{
					if (SpawnObjs[CurI])
					{
						if (!SpawnObjs[CurI].activeInHierarchy)
						{
							CurI++;
							return SpawnObjs[CurI - 1].transform;
						}
					}
					else
					{
						CurI++;
						return FixMissObj(CurI - 1,isRTF);
					}					
				}
				CurI++;
			}
			// No free copy: grow by one (already inactive, GetSpawn activates it) and restart the
			// cursor.
			SetAddObj(isRTF);
			CurI = 0;
			return SpawnObjs[SpawnObjs.Count-1].transform;
		}
	}
	public void SetHideAll()
	{
		for (int i = 0; i < _Targets.Length; i++)
		{
			for (int q = 0; q < _Targets[i].SpawnObjs.Count; q++)
			{
				if (_Targets[i].SpawnObjs[q] != null)
				{ 
					if (_Targets[i].SpawnObjs[q].activeInHierarchy)
					{
						_Targets[i].SpawnObjs[q].SetActive(false);
					}
				}
				else
				{
					// Destroyed entries are removed; q-- rechecks the index the next item shifted
					// into.
					_Targets[i].SpawnObjs.RemoveAt(q);
					q--;
				}
			}
		}
	}
}
