/*
 * Builds and draws a physics rope. createRope replaces all children with a chain of joints, each a
 * Rigidbody, CapsuleCollider and HingeJoint hinged to the previous one (the first to this object's
 * Rigidbody), laid out evenly from startPos to endPos. A LineRenderer with segments + 1 vertices
 * is redrawn every frame from the joints' positions and up axes. contractRope shortens the rope
 * from its far end: it pushes the last vertex back along the last joint and deletes that joint
 * once the vertex gets within 6 units of the joint's base. Start unparents the colliders so the
 * joints move in world space.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeCreator : MonoBehaviour
{
	public Transform startPos;
	public Transform endPos;
	/// <summary>
	/// Number of joints; the line has one more vertex than this. contractRope decrements it as
	/// joints are removed.
	/// </summary>
	public int segments;
	public float width;

	public float drag;

	LineRenderer lRenderer;

	/// <summary>
	/// Cached vertex positions, segments + 1 of them, written by getLineVertPos and contractRope
	/// and read by getRopeLength.
	/// </summary>
	public List<Vector3> lineVertPositions;
	float segLength;
	public List<CapsuleCollider> allColl;
	/// <summary>
	/// Index in allColl of the rope's current last joint; contractRope walks it down as joints are
	/// removed.
	/// </summary>
	int lastJointIndex;
	/// <summary>
	/// Extra distance per vertex along its joint's up axis. In this class, only contractRope grows
	/// an entry, and only the last vertex's.
	/// </summary>
	float[] vertOffsets;
	

	void Awake ()
	{
		lRenderer = GetComponent<LineRenderer>();
	}


	void Start ()
	{
		lineVertPositions = new List<Vector3>();

		for (int i=0; i<(segments+1); i++)
		{
			lineVertPositions.Add(Vector3.zero);
		}

		vertOffsets = new float[segments+1];

		// Counts direct children, which after createRope are the joints.
		lastJointIndex = transform.childCount - 1;


		foreach (CapsuleCollider col in allColl)
		{
			col.transform.parent = null; // do this is late as possible
		}


		setLineRendererPositions();
	}


	void Update ()
	{
		setLineRendererPositions();
	}


	public void contractRope (float contractSpeed)
	{
		int i = lastJointIndex + 1; // the last joint is max one less than the index so i+1 for the ropeendpos

		vertOffsets[i] += contractSpeed * Time.deltaTime; // adds the offset to the vert.. recalcs it for the line rend

		Vector3 dir = (capEndPos(allColl[lastJointIndex]) - capBasePos(allColl[lastJointIndex])).normalized * -1f; // always flips the normal again because it faces the wronge way...
		// Example: the last joint's end is at (0,0,0) and its base at (0,10,0). An offset of 3
		// places the vertex at (0,3,0), 7 units from the base.
		lineVertPositions[i] = new Vector3(capEndPos(allColl[lastJointIndex]).x + (dir.x * vertOffsets[i]),
		                                   capEndPos(allColl[lastJointIndex]).y + (dir.y * vertOffsets[i]),
		                                   capEndPos(allColl[lastJointIndex]).z + (dir.z * vertOffsets[i]));

		lRenderer.SetPosition(i, lineVertPositions[i]);
		endPos.position = lineVertPositions[i]; // for the burn effect and scientist grab

		float distBetweenJoints = (capBasePos(allColl[lastJointIndex]) - lineVertPositions[i]).magnitude;
		// Once the end vertex is within 6 units of the joint's base, the joint is used up. With
		// segLength 10 this happens when the offset reaches 4.
		if(distBetweenJoints <= 6f)
		{
			lastJointIndex --;
			// segments shrinks together with lastJointIndex, so setLineRendererPositions draws one
			// fewer vertex. RemoveAt(segments) then drops the old last list entry.
			segments --;

			lRenderer.SetVertexCount(segments + 1);
			lineVertPositions.RemoveAt(segments);

			// reparent endPos to the new last joint (only if necessary --> otherwise unity spits out a lot of errors)
			if(endPos.parent != allColl[lastJointIndex].transform)
			{
				endPos.parent = allColl[lastJointIndex].transform;
			}


			// Destroyed only after endPos has been moved onto the new last joint, so endPos is not
			// destroyed with it.
			Object.Destroy(allColl[lastJointIndex + 1].gameObject);
		}
	}

	
	public void createRope ()
	{
		// endPos is moved out of the rope first, because the loop below destroys every child and
		// would take endPos with it if it were still under a joint.
		endPos.parent = transform.parent.transform;

		Transform[] allChildren = gameObject.transform.GetComponentsInChildren<Transform>();
		foreach(Transform child in allChildren)
		{
			if(child != this.transform)
			{
				DestroyImmediate(child.gameObject);
			}
		}
		
		// set default values
		segLength = getSegLength();
		Vector3 segDir = getSegDir();
		
		Rigidbody prevRigid = null;
		
		for (int i=0; i<(segments); i++)
		{
			GameObject rigidJoint = new GameObject("joint_" + i.ToString());
			rigidJoint.transform.parent = transform;


			rigidJoint.AddComponent<Rigidbody>();
			rigidJoint.AddComponent<CapsuleCollider>();
			rigidJoint.AddComponent<HingeJoint>();

			// The first joint's centre is half a segment from startPos, and joint i sits i
			// segments further along segDir. For example, startPos at y 0, endPos at y -30 and 3
			// segments give joints at y -5, -15 and -25.
			Vector3 startPoint = new Vector3(startPos.position.x + (segLength/2 * segDir.x),
			                                 startPos.position.y + (segLength/2 * segDir.y),
			                                 startPos.position.z + (segLength/2 * segDir.z));


			rigidJoint.transform.position = new Vector3(startPoint.x + (i * segLength * segDir.x),
			                                            startPoint.y + (i * segLength * segDir.y),
			                                            startPoint.z + (i * segLength * segDir.z));


			// setup all components
			CapsuleCollider capCol = rigidJoint.GetComponent<CapsuleCollider>();
			capCol.radius = width/2;
			capCol.height = segLength;


			HingeJoint hingeJoint = rigidJoint.GetComponent<HingeJoint>();
			hingeJoint.axis = new Vector3(0,0,1);
			// The hinge anchor is half a segment along the joint's local +y, the end of its
			// capsule.
			hingeJoint.anchor = new Vector3(0, segLength/2, 0);


			if (prevRigid == null)
			{
				hingeJoint.connectedBody = gameObject.GetComponent<Rigidbody>();
			}
			else
			{
				hingeJoint.connectedBody = prevRigid;
			}
			
			prevRigid = rigidJoint.GetComponent<Rigidbody>();				
			prevRigid.useGravity = true;
			prevRigid.isKinematic = false;
			prevRigid.angularDrag = drag;
		}


		// The last child is the last joint built, so endPos follows the rope's tip.
		endPos.parent = transform.GetChild(transform.childCount - 1); // pos the end marker to a joint at the end


		// A fresh rope starts with every offset at zero.
		vertOffsets = new float[segments+1];


		// Line Renderer Setup
		lRenderer = GetComponent<LineRenderer>();
		lRenderer.SetVertexCount(0);
		lRenderer.SetVertexCount(segments + 1);
		
		lineVertPositions = new List<Vector3>();
		for (int i=0; i<(segments+1); i++)
		{
			lineVertPositions.Add(Vector3.zero);
		}
		

		allColl = getAllCapColliders();

		setLineRendererPositions();
	}


	void setLineRendererPositions ()
	{
		// Rope String (LineRenderer) Setup
		// Segments + 1 (for the startpos at the beginning)(==> otherwise it would be 1 line renderer vert missing
		for (int i=0, imax = segments + 1; i < imax; i++)
		{
			// Vertex 0 and each middle vertex i take the +up end of joint i. The last vertex takes
			// the -up end of the last joint.
			if (i == 0) // First Vert
			{
				lRenderer.SetPosition(0, getLineVertPos(i, 1));
			}
			if (i == (imax-1)) // Last Vert
			{
				lRenderer.SetPosition(imax - 1, getLineVertPos(imax-1, -1));
			}
			if (i != 0 && i != (imax-1)) // Rest of Verts
			{
				lRenderer.SetPosition(i, getLineVertPos(i, 1));
			}
		}
	}
	

	Vector3 getLineVertPos (int vertIndex, int inv)
	{
		Vector3 newPos = new Vector3();
		// getSegLength stores its result in segLength itself, so its return value is not needed
		// here.
		if(segLength <= 0.01f)
		{
			getSegLength();
		}

		// The clamp maps the extra final vertex (index segments) onto the last joint.
		int jointIndex = Mathf.Clamp(vertIndex, 0, segments - 1);
		Transform joint = allColl[jointIndex].transform;

		newPos = new Vector3(joint.position.x + (joint.up.normalized.x * (segLength/2) * inv),
		                     joint.position.y + (joint.up.normalized.y * (segLength/2) * inv),
		                     joint.position.z + (joint.up.normalized.z * (segLength/2) * inv));
		// Moves the vertex further along +up. For the last vertex this pulls it from the joint's
		// end back toward its base, which is how contractRope shortens the line.
		newPos = new Vector3(newPos.x + (joint.up.normalized.x * vertOffsets[vertIndex]),
		                     newPos.y + (joint.up.normalized.y * vertOffsets[vertIndex]),
		                     newPos.z + (joint.up.normalized.z * vertOffsets[vertIndex]));


		lineVertPositions[vertIndex] = newPos;
		return newPos;
	}


	List<CapsuleCollider> getAllCapColliders ()
	{
		List<CapsuleCollider> allCaps = new List<CapsuleCollider>();
		
		// GetComponentsInChildren also returns this object's own collider if it has one.
		CapsuleCollider[] caps = gameObject.transform.GetComponentsInChildren<CapsuleCollider>();
		
		foreach (CapsuleCollider cap in caps)
		{
			allCaps.Add(cap);
		}
		
		return allCaps;
	}


	Vector3 capBasePos (CapsuleCollider cap)
	{
		// The +up end of the capsule, half a segment from its centre; capEndPos below returns the
		// -up end.
		Vector3 newPos = new Vector3(cap.transform.position.x + (cap.transform.up.normalized.x * (segLength/2) * 1),
		                             cap.transform.position.y + (cap.transform.up.normalized.y * (segLength/2) * 1),
		                             cap.transform.position.z + (cap.transform.up.normalized.z * (segLength/2) * 1));
		
		return newPos;
	}
	
	
	Vector3 capEndPos (CapsuleCollider cap)
	{
		Vector3 newPos = new Vector3(cap.transform.position.x + (cap.transform.up.normalized.x * (segLength/2) * -1),
		                             cap.transform.position.y + (cap.transform.up.normalized.y * (segLength/2) * -1),
		                             cap.transform.position.z + (cap.transform.up.normalized.z * (segLength/2) * -1));
		
		return newPos;
	}


	Vector3 getSegDir ()
	{
		return (startPos.position - endPos.position).normalized * -1;
	}


	float getSegLength ()
	{
		// For example, 30 units between startPos and endPos with 3 segments gives 10 per segment;
		// with 0 segments the float division gives infinity.
		segLength = (startPos.position - endPos.position).magnitude / segments;

		return segLength;
	}


	public float getRopeLength ()
	{
		float length = 0;

		// Sums straight distances between consecutive cached vertices, so the result reflects the
		// last draw. An empty or single-entry list gives 0.
		for (int i = 0; i < lineVertPositions.Count - 1; i++)
		{
			length += (lineVertPositions[i] - lineVertPositions[i + 1]).magnitude;
		}

		return length;
	}
}
