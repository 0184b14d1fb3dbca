/*
 * Captures this object's hierarchy into a render texture once, in Start, and shows it as a black,
 * opaque quad on a new child that starts inactive. Start first grows a box over the hierarchy's
 * renderers, then aims a temporary orthographic camera at that box and renders. It then builds the
 * child with a copy of the template FSM, the material and a quad mesh of matching size. After a
 * little over fifty frames, Update deletes the camera object and this component.
 */
using UnityEngine;

public class RM_RenderTexture : MonoBehaviour
{
	public GameObject GOWithFSMTemplate;
	
	RenderTexture rt;
	Camera rendCam;
	GameObject go;

	/// <summary>
	/// This box is grown by GetBounds; only its x and y extents change, so z stays at this object's
	/// position.
	/// </summary>
	Bounds b;
	int i;
	
	/// <summary>
	/// Each axis widens only when the renderer's bounds reach past the current box. For example, a
	/// box spanning x 0..2 and a renderer spanning -1..1 give a box spanning -1..2.
	/// </summary>
	void GetBounds(GameObject obj) 
	{	
		if(obj.GetComponent<Renderer>())
		{
			Bounds b2 = obj.GetComponent<Renderer>().bounds;
			
			if(b.max.x < b2.max.x)
				b.SetMinMax(new Vector3(b.min.x, b.min.y, b.min.z), new Vector3(b2.max.x, b.max.y, b.max.z));
			if(b.min.x > b2.min.x)
				b.SetMinMax(new Vector3(b2.min.x, b.min.y, b.min.z), new Vector3(b.max.x, b.max.y, b.max.z));

			if(b.max.y < b2.max.y)
				b.SetMinMax(new Vector3(b.min.x, b.min.y, b.min.z), new Vector3(b.max.x, b2.max.y, b.max.z));
			if(b.min.y > b2.min.y)
				b.SetMinMax(new Vector3(b.min.x, b2.min.y, b.min.z), new Vector3(b.max.x, b.max.y, b.max.z));
		}
	}
	
	void RecursiveGetBounds(GameObject obj)
	{
		GetBounds(obj);

		for(int i = 0; i < obj.transform.childCount; i++)
		{
			RecursiveGetBounds(obj.transform.GetChild(i).gameObject);
		}
	}
	
	void Start() 
	{
		b = new Bounds();
		b.min = transform.position;
		b.max = transform.position;

		RecursiveGetBounds(transform.gameObject);
		
		go = new GameObject();
		go.name = "rendCamFor" + transform.name + Random.Range(-9000, 9000); 
		go.AddComponent<Camera>();
		go.layer = 9;
		// The camera sits 500 units in front of the box center, looking along +z. With clip planes
		// at 300 and 100000, it sees depths from center minus 200 to center plus 99500.
		go.transform.position = b.center  + new Vector3(0,  0,  -500);

		float w = (b.max - b.min).x;
		float h = (b.max - b.min).y;
		Camera rendCam = go.GetComponent<Camera>();
		
		rendCam.orthographic = true;
		// Orthographic size is half the height and the aspect ratio fits the width, so the
		// hierarchy needs renderer extent in both x and y.
		rendCam.orthographicSize = h / 2;
		rendCam.aspect = w / h;
		rendCam.backgroundColor = new Color(0, 0, 0, 0);
		rendCam.nearClipPlane = 300;
		rendCam.farClipPlane = 100000;
		
		// The texture's pixel size is the box size in world units, truncated: 200.7 by 100.2 gives
		// 200 by 100.
		RenderTexture rendAsset = new RenderTexture((int)w, (int)h, 16, RenderTextureFormat.Default);
		rendAsset.name = "NewRenTex" + transform.name + Random.Range(-9000, 9000); 
		rendAsset.anisoLevel = 4;
		rendAsset.depth = 24;
		
		rendCam.targetTexture = rendAsset;
		rendCam.Render();
		rendAsset.Create();
		
		GameObject dark = new GameObject();
		dark.transform.parent = transform;
		dark.transform.localPosition = new Vector3(0, 0, -50);
		// The object must have a parent, because the child's name is taken from that parent.
		dark.name = transform.parent.name + "_DARK";
		
		
		FsmTemplate fsmT = GOWithFSMTemplate.GetComponent<PlayMakerFSM>().FsmTemplate;
		PlayMakerFSM fsm = dark.AddComponent<PlayMakerFSM>();
		fsm.SetFsmTemplate(fsmT);
		dark.SetActive(false);
		
		MeshRenderer darkRend = dark.AddComponent<MeshRenderer>();
		Material darkMaterial = GetComponent<Renderer>() ? GetComponent<Renderer>().material : null;
		darkMaterial = new Material(Shader.Find("BiniUber/RGB+A/TC/Blend: Alpha"));
		darkMaterial.name = rendAsset.name + "_mat";
		darkMaterial.mainTexture = rendAsset;
		darkMaterial.color = new Color(0, 0, 0, 1f);
		darkRend.material = darkMaterial;
		
		MeshFilter darkFilter = dark.AddComponent<MeshFilter>();
		Mesh darkMesh = new Mesh();
		darkMesh.name = rendAsset.name + "_Mesh";
		
		Vector3[] vertices;
		Vector2[] uv;
		
		Vector2 tmpSz = new Vector2(w, h);
		
		uv = new Vector2[4] 
			{
				new Vector2(0, 0), 
				new Vector2(0, 1), 
				new Vector2(1, 1), 
				new Vector2(1, 0) 
			};
		
		// The Vector2 corners become vertices with z = 0. For w 200 and h 100 they are (-100,-50),
		// (-100,50), (100,50) and (100,-50), matched to the UV corners in the same order.
		vertices = new Vector3[4] 
			{
				-tmpSz / 2, 
				new Vector2(-tmpSz.x / 2, tmpSz.y / 2), 
				tmpSz / 2, 
				new Vector2(tmpSz.x / 2, -tmpSz.y / 2) 
			};
		
		for(int i = 0; i < 4; i++)
		{
			// Shifts the quad so it is centered on the box center, expressed as an offset from
			// this object's position.
			vertices[i] += b.center - transform.position;
		}
		
		int[] tris;
		tris = new int[6] 
		{ 
			// lower left triangle
			0, 1, 2, 
			// upper right triangle
			0, 2, 3 
		};
		
		darkMesh.vertices = vertices; // Set Vertexes
		darkMesh.uv = uv; // Set UVs
		darkMesh.triangles = tris;
		
		darkFilter.mesh = darkMesh;
	}
	
	void Update()
	{
		i++;
		// The counter advances once per Update, so cleanup starts on the 51st frame.
		if(i > 50)
		{
			Destroy(go);
			
			
			RM_RenderTexture rt = transform.GetComponent<RM_RenderTexture>();
			Destroy(rt);
		}
	}
}
