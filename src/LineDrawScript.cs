using UnityEngine;

public class LineDrawScript : MonoBehaviour
{
	public GameObject mainObject;
	public Material lineMaterial;
	public Vector3[] vertices;
	public int verticeIndex;
	bool firstTime=true;
	public float[] rate;
	int frameCount=0;


	// Use this for initialization
	void Start ()
	{
		rate = new float[20];
		
		vertices = new Vector3[20];
		for(int v=0;v<20;v++){
			rate[v]=1;
			vertices[v]= new Vector3 (0, -8f, 0);
		}
		vertices[verticeIndex] = new Vector3 (0, -3.228122f, 0);
		// The next added vertex goes in slot 1.
		verticeIndex++;
	}
	
	// Called after camera has finished rendering all scene object
	void OnPostRender(){
		if (vertices.Length > 0) {
			// Make sure mat is instantitated and loaded only one time
			if (firstTime) {
				CreateLineMaterial ();
				firstTime = false;
			}
			
			
			// Set the material for our line
			lineMaterial.SetPass (0);
			GL.Begin (GL.LINES);
			GL.Color (new Color (0.25882354f, 0.25882354f, 0.25882354f, 0.5f));
			
			// draw lines between vertices
			for (int v=0; v<vertices.Length-1; v++) {    
				// Unused slots are parked at y = -8, so any segment that touches one is skipped
				// and only placed vertices get drawn.
				if(vertices[v].y > -7 && vertices[v+1].y>-7){
					if(rate[v]<=0){
						GL.Vertex3 (vertices [v].x, vertices [v].y, vertices [v].z);
						GL.Vertex3 (vertices [v + 1].x, vertices [v + 1].y, vertices [v + 1].z);
					}else{
						createCurvedLine(vertices[v], vertices[v+1],v);	
					}
				}
			}
			
			// draw extra line from start to end
			if(vertices[19].y>-7 && vertices [0].y>-7){
				if(rate[19]<=0){
					GL.Vertex3 (vertices [19].x, vertices [19].y, vertices [19].z);
					GL.Vertex3 (vertices [0].x, vertices [0].y, vertices [0].z);
				}else{
					createCurvedLine(vertices[19], vertices[0],19);
				}
			}
			GL.End ();
		}

		// This counts frames. It is only wrapped back to 0 inside createCurvedLine.
		frameCount++;
	}
	
	// Load the line material from Resources
	void CreateLineMaterial ()
	{
		lineMaterial = (Material)Resources.Load ("New Material");
	}

	// create the curved line between two vertices
	void createCurvedLine(Vector2 v1, Vector2 v2, int rateIndex){
		Vector2 midpoint = new Vector2 ((v2.x + v1.x) / 2, (v2.y + v1.y) / 2);

		float dx = v1.x - midpoint.x;
		float dy = v1.y - midpoint.y;
		
		float mag = Mathf.Sqrt (dx * dx + dy * dy);
		dx /= mag;
		dy /= mag;

		Vector2 controlPoint = new Vector2(0,0);
		if (frameCount<3) {
			// The control point sits off the midpoint, perpendicular to the chord, at half the
			// half-chord length times the rate. With a 4-unit segment at rate 1 it lies 1 unit
			// off. The side flips depending on frameCount.
			controlPoint = new Vector2 (midpoint.x + mag * dy * rate [rateIndex] * 0.5f, midpoint.y - mag * dx * rate [rateIndex] * 0.5f);
		}else{
			controlPoint = new Vector2 (midpoint.x - mag * dy * rate [rateIndex] * 0.5f, midpoint.y + mag * dx * rate [rateIndex] * 0.5f);
			if(frameCount>4)
				frameCount=0;
		}

		// curve straightening animation
		if (rate [rateIndex] >= 0.025f) {
			rate[rateIndex]-=0.025f;
		}

		// a and b are the Bézier weights. They move from (1,0) to (0,1) in steps of 0.1.
		float a = 1;
		float b = 0; 
		for(int c=0;c<=10;c++){
			
			// GL.LINES takes vertices in pairs, so each inner sample is emitted twice to join it
			// to the next one. That gives 11 samples and 10 segments, or 20 vertices.
			GL.Vertex3((v1.x*a*a + controlPoint.x*2*a*b + v2.x*b*b),(v1.y*a*a + controlPoint.y*2*a*b + v2.y*b*b),0f);
			if(c>0 && c<10)
				GL.Vertex3((v1.x*a*a + controlPoint.x*2*a*b + v2.x*b*b),(v1.y*a*a + controlPoint.y*2*a*b + v2.y*b*b),0f);
				
			a-=0.1f;
			b=1-a;
		}
	}
	
	// shift all vertices by the given amount
	public void ChangeVerticePosition(Vector2 amount){
		for(int v=0; v<vertices.Length;v++){
			vertices[v].y+=amount.y;
			vertices[v].x+=amount.x;
		}
	}

	// Reset line shape animation
	public void resetRate(){
		for(int r = 0; r<20;r++){
			rate[r]=1;
		}
	}

	// Reset vertices array and rates
	public void Reset(){
		for(int v=0;v<20;v++){
			rate[v]=1;
			vertices[v]= new Vector3 (0, -8f, 0);
		}
		verticeIndex = 0;
		vertices[verticeIndex] = new Vector3 (0, -3.228122f, 0);
		verticeIndex++;
	}
}
