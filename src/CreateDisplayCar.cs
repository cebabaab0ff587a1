/*
 * Editor tool, run from context menus, that removes recorded component types and child objects
 * from this object. GetComponentsName records the distinct component type names on this object
 * itself and, separately, in each child subtree. GetObjectPath records the paths of the listed
 * objects relative to this transform. CreateDisplayObj then destroys those components and objects,
 * so the lists must be filled by the two recording steps or edited by hand before it runs.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class CreateDisplayCar : MonoBehaviour {

	public List<string> components=new List<string>();
	public List<string> childComponents=new List<string>();
	public List<string> deletedObjectPaths=new List<string>();
	public List<Transform> objlist=new List<Transform>();
	// Use this for initialization
	void Start () {
		
	}
	[ContextMenu("GetComponentsName")]
	void GetComponentsName()
	{
		components.Clear();
		GetComponentsName(ref this.components,transform,false);
		childComponents.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			GetComponentsName(ref childComponents,transform.GetChild(i),true);
			
		}

	}

	List<string> GetComponentsName(ref List<string> list,Transform item,bool includeChild)
	{
		// With includeChild set, the search covers the item itself and its active descendants.
		// Names already in the list are skipped, so each type name appears only once.
		Component[] components=includeChild?item.GetComponentsInChildren<Component>():item.GetComponents<Component>();
		for (int i = 0; i < components.Length; i++)
		{
			string componentName=components[i].GetType().Name;
			if (!list.Contains(componentName))
			{
				list.Add(componentName);
			}
		}
		return list;
	}

	[ContextMenu("GetObjectPath")]
	public void GetObjectPath()
	{
		ExtensityMethod.ClearNullItem(ref objlist);
		if (objlist.Count==0)
		{
			return;
		}
		string rootPath=ExtensityMethod.GetPath(transform, true);
		for (int i = 0; i < objlist.Count; i++)
		{
			// Drops the root path and one separator character. If the root path is Car and the
			// object path is Car/Body/Door, the stored path is Body/Door, which transform.Find
			// later resolves against this transform.
			string path = ExtensityMethod.GetPath(objlist[i], true).Substring(rootPath.Length + 1);
			if (!deletedObjectPaths.Contains(path))
			{
				deletedObjectPaths.Add(path);
			}
		}
	}
	[ContextMenu("CreateDisplayObj")]
	public void CreateDisplayObj()
	{
		for (int i = 0; i < components.Count; i++)
		{
			if (!string.IsNullOrEmpty(components[i]))
			{
				// Only the first component of each named type on this object is removed.
				Component component = this.gameObject.GetComponent(components[i]);
				if (component!=null)
				{
					DestroyImmediate(component);
				}
				
			}
		}
		
		for (int i = 0; i < childComponents.Count; i++)
		{
			if (!string.IsNullOrEmpty(childComponents[i]))
			{
				try
				{
					// Inactive children are included; a failure for one name is logged and the
					// loop continues. The short name is looked up among the loaded component types.
					Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == childComponents[i] && typeof(Component).IsAssignableFrom(t));
					// The search includes this object itself, so matching components on the root
					// are destroyed as well.
					Component[] comps=this.gameObject.GetComponentsInChildren(type,true);
					for (int j = 0; j < comps.Length; j++)
					{
						if (comps[j]!=null)
						{
							DestroyImmediate(comps[j]);
						}
					}
				}
				catch (Exception)
				{
					Debug.LogError("get Compoennt Error "+ childComponents[i]);
				}
				
			}
		}

		for (int i = 0; i < deletedObjectPaths.Count; i++)
		{
			// A path whose object can no longer be found is logged and skipped.
			Transform item = transform.Find(deletedObjectPaths[i]);
			if (item!=null)
			{
				DestroyImmediate(item.gameObject);
		
			}
			else
			{
				Debug.LogError("Didn't exit "+deletedObjectPaths[i]);
			}
			
		}
	}
}
