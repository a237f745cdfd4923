/*
 * Builds a terrain mesh from a heightmap texture over a square from -8000 to 8000 in x and z. A
 * coarse grid is split at edge midpoints pass after pass wherever an edge is long enough and the
 * sampled height departs from the straight edge. A neighbour across the edge, where found, gets
 * the same new vertex. The triangles then go into three submeshes by height. Vertex colours decide
 * tree placement through ForestGenerator, and the mesh goes to the MeshFilter and MeshCollider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TerrainGen4 : MonoBehaviour {
	public float rockOnSlope=0.96f;
	public bool isBase;
	public static int maxH=0;

	public int trianglesCount;
	public Vector2 offsetHM;

	public bool createTangent;
	public Texture2D hmap;
	public float scaleHM=1f;
	public Vector3 scale;

	private Vector3[] vertices;
	private float[] verticesY;
	private Vector2[] uv;
	private Color[] colors;
	private int[] triangles;
	private int vert;
	public Mesh mesh;
	private int[] trianglesS;
	private int[] trianglesG;

	/// <summary>
	/// Working buffers of 64000 entries: vr holds positions and tr holds index triples, where the
	/// first two indices of a triple form the edge that the next split cuts.
	/// </summary>
	private Vector3[] vr;
	private int[] tr;
	private float offHM;
	public int vIndex;
	public int tIndex;

	/// <summary>
	/// Gap between the height just sampled by SetupVertex and the vertex's previous y; CanBreakEdge
	/// reads it right after.
	/// </summary>
	private float error;

	private float minDistance=100;
	private int iterations;

	public int initialGrid=5;
	public bool flip;

	public float errorPercent=3f;


	public IEnumerator Start(){
		if(isBase){
			Instantiate(BaseLocation.GetForestPrefab().transform);
		}
		else{
			Instantiate(MissionGenerator.forestPrefab.transform);

			Renderer rend = GetComponent<Renderer>( );
			Material[] mat=rend.materials;
			Material[] matM=MissionGenerator.GetMissionMaterials();

			mat[0]=matM[0];
			mat[1]=matM[1];
			mat[2]=matM[2];

			rend.sharedMaterials=mat;

		}
		yield return null;
		Init();
		yield return null;

	}

	public void PlantTrees(){

	}

	public void GenerateRockOnSlopes(){
		rockOnSlope=0.82f;

		Vector3[] normals=null;
		normals=mesh.normals;
		for(int i=0;i<vIndex;i++){
			// Above height 10, steep vertices (normal y under 0.82) get (1,1,0), flatter ones with
			// blue over 0.3 get (0,1,1), and the rest keep only a random green.
			if(vertices[i].y>10f){
				colors[i].g=Random.Range(0.4f,1f);
				if(normals[i].y<rockOnSlope){
					colors[i].g=1f;
					colors[i].r=1f;
					colors[i].b=0f;
				}
				else if(colors[i].b>0.3f){
					colors[i].g=1f;
					colors[i].b=1f;
					colors[i].r=0f;
				}
				else{
					colors[i].b=0f;
					colors[i].r=0f;
				}
			}
		}

		for(int i=0;i<trianglesS.Length;i+=3){
			int c=trianglesS[i],d=trianglesS[i+1],e=trianglesS[i+2];
			colors[c]=new Color(0,0.3f,0,colors[c].a);
			colors[d]=new Color(0,0.3f,0,colors[d].a);
			colors[e]=new Color(0,0.3f,0,colors[e].a);
		}
		for(int i=0;i<trianglesG.Length;i+=3){
			int c=trianglesG[i],d=trianglesG[i+1],e=trianglesG[i+2];
			float limit=0.2f;
			if(colors[c].b>limit && colors[d].b>limit && colors[e].b>limit){
				Vector3 pos=(vertices[c]+vertices[d]+vertices[e])/3;
				ForestGenerator.AddTreesAroundPos(pos,true);
			}
			if(colors[c].b>limit && colors[d].b>limit){
				ForestGenerator.AddTreesOnLine(vertices[c],vertices[d]);
			}
			if(colors[c].b>limit && colors[e].b>limit){
				ForestGenerator.AddTreesOnLine(vertices[c],vertices[e]);
			}
			if(colors[e].b>limit && colors[d].b>limit){
				ForestGenerator.AddTreesOnLine(vertices[e],vertices[d]);
			}
			
		}
		mesh.colors=colors;
		mesh.vertices=vertices;
		mesh.normals=normals;
	}

	public void Init(){

		if(!isBase){
			scale=TerrainHeight.InitHValues()/(0.85f+scaleHM*0.15f);
			
		}

		maxH=0; 

		GenNewMesh();
		UpdateMeshCollider();
	}

	private void UpdateMesh(){
		
		MeshFilter meshFilter = GetComponent< MeshFilter >( );
		if ( null == meshFilter ) {
			Debug.LogError( "MeshFilter not found!" );
			return;
		}

		// get or create Mesh
		meshFilter.mesh=new Mesh();
		mesh=meshFilter.sharedMesh;

		mesh.Clear();
		
		mesh.vertices=vertices;
		mesh.uv=uv;
		mesh.triangles=triangles;
		mesh.RecalculateNormals();
		
		int[] trianglesGT=new int[(triangles.Length)];
		int[] trianglesST=new int[(triangles.Length)];
		int[] trianglesT = new int[(triangles.Length)];
		int tri=0,tri0=0,tri1=0;

		for ( int i = 0; i < triangles.Length; i+=3 ) {
			int c=triangles[i],d=triangles[i+1],e=triangles[i+2];

			// Each triangle with a corner below 0.1 halves the y of all three corners and sets
			// their green to 1, once per such triangle.
			if(vr[c].y<0.1f || vr[d].y<0.1f || vr[e].y<0.1f){
				vertices[c].y/=2f;
				vertices[d].y/=2f;
				vertices[e].y/=2f;
				colors[c].g=1f;
				colors[d].g=1f;
				colors[e].g=1f;
			}

			// All corners below 0.1 go to submesh 2, all above 10 to submesh 0, and the rest to
			// submesh 1. The worst-case arrays are trimmed below.
			if(vr[triangles[i]].y<0.1f && vr[triangles[i+1]].y<0.1f && vr[triangles[i+2]].y<0.1f){
				trianglesT[tri0]=triangles[i];
				trianglesT[tri0+1]=triangles[i+1];
				trianglesT[tri0+2]=triangles[i+2];
				tri0+=3;
			}
			else if(vr[triangles[i]].y>10f && vr[triangles[i+1]].y>10f && vr[triangles[i+2]].y>10f){
				trianglesGT[tri]=triangles[i];
				trianglesGT[tri+1]=triangles[i+1];
				trianglesGT[tri+2]=triangles[i+2];
				tri+=3;
			}
			else{
				trianglesST[tri1]=triangles[i];
				trianglesST[tri1+1]=triangles[i+1];
				trianglesST[tri1+2]=triangles[i+2];
				tri1+=3;
			}
		}
		trianglesG=new int[tri];
		for(int i=0;i<tri;i++){
			trianglesG[i]=trianglesGT[i];
		}
		int[] trianglesT2=new int[tri0];
		for(int i=0;i<tri0;i++){
			trianglesT2[i]=trianglesT[i];
		}
		trianglesS=new int[tri1];
		for(int i=0;i<tri1;i++){
			trianglesS[i]=trianglesST[i];
		}
		mesh.colors=colors;
		mesh.subMeshCount=3;
		mesh.SetTriangles(trianglesG,0);
		mesh.SetTriangles(trianglesS,1);
		mesh.SetTriangles(trianglesT2,2);
		GenerateRockOnSlopes();
		PlantTrees();
		if(createTangent){
			gameObject.SendMessage("CreateTangent",mesh);
		}
	}
	private void UpdateMeshCollider(){
		
		MeshCollider meshCollider = GetComponent< MeshCollider >( );
		if ( null == meshCollider ) {
			Debug.LogError( "MeshCollider not found!" );
			return;
		}
		meshCollider.sharedMesh=mesh;
	}

	public void GenNewMesh(){
		// Centres the sampled window: e.g. scaleHM 0.5 gives offHM 0.25, so u runs from 0.25 to
		// 0.75 before offsetHM is added.
		offHM=(1f-scaleHM)/2f;

		vr=new Vector3[64000];
		tr=new int[64000];
		
		for(int k=0;k<(64000);k+=3){
			tr[k]=-1;
		}

		// With initialGrid 5, div is 4000, and b below is 20. Skipping the last column leaves 16
		// quads, whose two triangles share the diagonal as first edge in opposite directions.
		int div=16000/(initialGrid-1);

		for(int k=0;k<initialGrid*initialGrid;k++){
			vr[k]=new Vector3(-8000+(k%initialGrid)*div,0,-8000+(k/initialGrid)*div);
			SetupVertex(k,false);
		}


		int t=0;
		int b=(initialGrid-1)*(initialGrid-1)+(initialGrid-1);
		for(int k=0;k<b;k++){
			if((k+1)%initialGrid==0){
				continue;
			}
			tr[t]=k;
			tr[t+1]=k+initialGrid+1;
			tr[t+2]=k+1;

			tr[t+3]=k+initialGrid+1;
			tr[t+4]=k;
			tr[t+5]=k+initialGrid;
			t+=6;
		}

		vIndex=initialGrid*initialGrid;
		tIndex=t;
		
		// One pass tests triangles up to max. If any split happened, a new pass covers all
		// triangles, including the added ones; a pass with no split ends refinement.
		int i=-3;
		int max=tIndex;
		int br=0;




		while(true){
			i+=3;
			if(i>=max){
				if(br >=1){
					max=tIndex;
					br=0;
					i=0;
				}
				else{
					break;
				}
			}

			// The candidate midpoint is written at vIndex without reserving it. It becomes a
			// vertex only if BreakTriangles advances vIndex.
			vr[vIndex]=FindNewVertex(i);
			SetupVertex(vIndex,false);


			CalculateData(vr[vIndex]);
			
			if(CanBreakEdge(i)){
				iterations=0;
				BreakTriangles(i);
				if(tIndex>60000){
					break;
				}
				br++;
			}
		}
		vertices=new Vector3[vIndex];
		uv=new Vector2[vIndex];
		colors=new Color[vIndex];
		triangles=new int[tIndex];
		for(i=0;i<vIndex;i++){
			SetupVertex(i,true);
		}
		if(flip){
			for(i=0;i<tIndex;i+=3){
				int i2=(FindConnectedTriangle(i));
				if(i2>=0){
					FlipIfNeeded(i,i2);
				}
			}
		}
		for(i=0;i<tIndex;i++){
			triangles[i]=tr[i];
		}
		trianglesCount=tIndex/3;
		UpdateMesh();
	}

	public void SetupVertex(int i,bool full){
		float hX=0.5f+vr[i].x/16000f;
		float hZ=0.5f+vr[i].z/16000f;

		Color c=hmap.GetPixelBilinear(hX*scaleHM+offsetHM.x+offHM,hZ*scaleHM+offsetHM.y+offHM);
		// Red below 0.2 lowers the terrain at a rate of 150 and red above raises it by scale.x.
		// e.g. red 0.1 with no green or blue gives 20-15 = 5, and red 0 gives -10, clamped to -4.
		float cx=Mathf.Min(c.r-0.2f,0);
		float cy=Mathf.Max(c.r-0.2f,0);

		int c2=(int)(c.r*255);

		int h;
		if(c2==51 && c.g+c.b<0.01f) {
			h=20;
		}
		else{
			h=(int)Mathf.Clamp(20+cx*150+cy*scale.x+c.g*scale.y+c.b*scale.z,-4,700);
		}

		maxH=Mathf.Max(maxH,h);
		h=(int)TownGenerator.GetH(vr[i],h);

		// Read before vr.y is overwritten, so during refinement this is the gap between the
		// heightmap and the linear height of the edge midpoint.
		error=Mathf.Abs(h-vr[i].y);
		if(!full){
			vr[i].y=h;
		}

		if(!full){
			return;
		}
		float cc=c.a;
		if(h<5){
			cc=0;
		}
		colors[i]=new Color(0,0,cc,Mathf.Min((h+4)/20f,1));
		vertices[i]=vr[i];
		vertices[i].y=Mathf.Max(h,0);
		uv[i]=new Vector2(vr[i].x,vr[i].z)*15.4f/16000;
	}

	public void FlipIfNeeded(int t,int t2){
		// t2 holds the shared edge reversed, with p4 opposite. e.g. heights 0 and 30 on p1-p2
		// against 10 and 12 on p3-p4 swap the diagonal to p3-p4.
		int p1=tr[t], p2=tr[t+1], p3=tr[t+2], p4=tr[t2+2];
		if(Mathf.Abs(vertices[p1].y-vertices[p2].y) >= Mathf.Abs(vertices[p3].y-vertices[p4].y)){
			tr[t]=p3;
			tr[t+1]=p4;
			tr[t+2]=p2;
			
			tr[t2]=p4;
			tr[t2+1]=p3;
			tr[t2+2]=p1;
		}
		
	}

	public void CalculateData(Vector3 v){
		float magn=Mathf.Max(0,v.magnitude-2500);
		if(magn<500){
			minDistance=100;
		}
		else if (magn<1000){
			minDistance=200;
		}
		else{
			minDistance=400;
		}
	}
	public bool CanBreakEdge(int t){
		float magn=(vr[tr[t]]-vr[tr[t+1]]).magnitude;
		int div=2;
		if(vr[tr[t]].y<15 || vr[tr[t+1]].y<15 || vr[tr[t+2]].y<15){
			div=1;
			error*=5;
		}
		// e.g. minDistance 100 and div 2: an edge under 200 never splits and one over 800 always
		// does. A 400-long edge with error 15 gives 3.75, above the default 3.
		if(magn<minDistance*div){
			return false;
		}
		else if(magn>4*(minDistance*div)){
			return true;
		}

		return (error*100/magn > errorPercent);
		
	}


	public void BreakTriangles(int t){
		iterations++;
		if(iterations>20){
			Debug.Log("Iterations>20 at "+t+" / "+tIndex);
			BreakTriangle(t,vIndex);
			vIndex++;
			return;
		}
		int a=FindConnectedTriangle(t);
		if(a>=0){
			BreakTriangle(a,vIndex);
			BreakTriangle(t,vIndex);
			vIndex++;
		}
		else{
			// The pending midpoint is reserved as nVertex. A neighbour holding the edge as its
			// second or third edge is first split recursively on its own first edge, after which
			// one half starts with the shared edge and takes nVertex.
			int nVertex=vIndex;
			vIndex++;
			a=FindAnyConnectedTriangle(t);
			if(a>=0){
				vr[vIndex]=FindNewVertex(a);
				SetupVertex(vIndex,false);
				BreakTriangles(a);
				a=FindConnectedTriangle(t);
			}
			if(a>=0){
				BreakTriangle(a,nVertex);
			}
			
			BreakTriangle(t,nVertex);
		}
	}

	public void BreakTriangle(int t,int vi){
		// (A,B,C) with M on A-B becomes (B,C,M) in place plus (C,A,M) appended, so each half's
		// first edge is a former side.
		tr[tIndex]=tr[t+2];
		tr[tIndex+1]=tr[t];
		tr[tIndex+2]=vi;
		
		tIndex+=3;
		
		tr[t]=tr[t+1];
		tr[t+1]=tr[t+2];
		tr[t+2]=vi;
	}


	public int FindConnectedTriangle(int t){
		for(int i=0;i<tIndex;i+=3){
			if(t==i){
				continue;
			}
			if(tr[t]==tr[i+1] && tr[t+1]==tr[i]){
				return (i);
			}
		}
		return(-1);
	}

	public int FindAnyConnectedTriangle(int t){
		Vector3 vr1=(vr[tr[t]] + vr[tr[t+1]])*0.5f;
		for(int i=0;i<tIndex;i+=3){
			if(i==t){
				continue;
			}
			
			if((vr[tr[i+1]] + vr[tr[i+2]])*0.5f == vr1){
				return i;
			}
			if((vr[tr[i]] + vr[tr[i+2]])*0.5f == vr1){
				return i;
			}
		}
		return -1;
	}


	public Vector3 FindNewVertex(int t){
		// The midpoint includes y, giving the linear height that SetupVertex measures its error
		// against.
		return((vr[tr[t]] + vr[tr[t+1]])/2);
		
	}
}
