/*
 * Spawns blue stones at level load, either three in a triangle or one or two rows along quadratic
 * Bezier curves. Awake takes the children as control points, repositions them for the chosen type,
 * clones the prefab at each computed spot under this object's parent, and Start then destroys the
 * generator. OnDrawGizmos repeats the positioning in debug builds so handles and stone spots can
 * be previewed in the scene. Row type needs at least five children, since indices 3 and 4 are
 * toggled either way.
 */
using UnityEngine;

public class BlueStoneGenerator : MonoBehaviour {

	/// <summary>
	/// Holds the same child Transforms as _sortedTransform, so positions set through either array
	/// are shared.
	/// </summary>
	private Transform[] _controlPoints;

	private Transform[] _sortedTransform;

	public enum GenerationType
	{
		Point,
		Row,
	}	

	public GenerationType generationType = new GenerationType();

	public GameObject blueStone;

	/// <summary>
	/// t steps by 1/(count-1): 7 stones give t = 0, 1/6, ..., 1 along the first curve.
	/// </summary>
	public int blueStoneCount = 7;

	public int secondaryBlueStoneCount = 7;

	public float radius = 1.2f;

	public float height = 0.0f;
	public float width = 0.0f;

	public bool editWithNumber = false;

	public bool flatLine = false;

	public bool addSecondaryControl = false;

	public bool canHover = false;

	public bool displayBlueStonePlacament = false;
	public bool displayLine = false;
	public bool displayHandles = false;


	void Awake()
	{
		_sortedTransform = GetChildExtension.GetChildsByName(transform);

		GetControlPointsPositions ();

		if( generationType == GenerationType.Point )
		{
			InstantiatePointTypeBluwStone();
		}
		else if( generationType == GenerationType.Row )
		{
			InstantiateRowTypeBlueStone();
		}
	}

	void Start()
	{
		// The clones are parented to this object's parent, so they stay when the generator is
		// destroyed.
		Destroy (gameObject);
	}

	void OnDrawGizmos()
	{
		if( Debug.isDebugBuild == true )
		{
			// Recomputed every draw so changes to type, radius, width or height move the handles
			// at once.
			_sortedTransform = GetChildExtension.GetChildsByName(transform);
			GetControlPointsPositions();

			if( generationType == GenerationType.Point )
			{
				if( displayBlueStonePlacament == true )
				{
					Gizmos.color = new Color(0.4f, 0.5f, 0.8f, 1.0f);
					for (int i = 0; i < 3; i++) 
					{		
						Gizmos.DrawSphere(_sortedTransform[i].position, 0.3f);
					}
				}
			}
			else if( generationType == GenerationType.Row )
			{
				if( displayLine == true )
				{
					Gizmos.color = Color.white;
					for (int i = 0; i < blueStoneCount - 1; i++) 
					{		
						Gizmos.DrawLine(GetInterpolatedPositions(i, 0), GetInterpolatedPositions(i + 1, 0));
					}

					if( addSecondaryControl == true )
					{
						for (int i = 0; i < secondaryBlueStoneCount - 1; i++) 
						{		
							Gizmos.DrawLine(GetInterpolatedPositions(i, 2), GetInterpolatedPositions(i + 1, 2));
						}
					}
				}	

				if( displayBlueStonePlacament == true )
				{
					Gizmos.color = new Color(0.4f, 0.5f, 0.8f, 1.0f);
					for (int i = 0; i < blueStoneCount; i++) 
					{		
						Gizmos.DrawSphere(GetInterpolatedPositions(i, 0), 0.3f);
					}

					if( addSecondaryControl == true )
					{
						for (int i = 0; i < secondaryBlueStoneCount; i++) 
						{		
							Gizmos.DrawSphere(GetInterpolatedPositions(i, 2), 0.3f);
						}
					}

				}

				if( displayHandles == true )
				{
					if( editWithNumber == false )
					{
						for (int i = 0; i < _controlPoints.Length; i++) 
						{
							if( _sortedTransform[i].gameObject.activeSelf == true )
							{
								Gizmos.color = Color.white;
								Gizmos.DrawWireSphere(_controlPoints[i].position, 0.2f);
							}
						}
					}
				}
			}
		}
	}

	private void GetControlPointsPositions()
	{
		int childCount = transform.childCount;
		_controlPoints = new Transform[childCount];

		for (int i = 0; i < childCount; i++) 
		{		
			_controlPoints[i] = _sortedTransform[i];
		}

		if( generationType == GenerationType.Point )
		{
			SetPointTypePosition();
		}
		else if( generationType == GenerationType.Row )
		{
			SetRowTypePosition();
		}
	}

	private void SetPointTypePosition()
	{
		// Triangle in local axes: radius 1.2 puts the points at (-1.2, -0.6), (0, 1.2) and (1.2,
		// -0.6) from the centre.
		_controlPoints[0].position = transform.position + transform.right * -radius + transform.up * -radius / 2.0f;
		_controlPoints[1].position = transform.position + transform.up * radius;
		_controlPoints[2].position = transform.position + transform.right * radius + transform.up *  -radius / 2.0f;
	}
	private void SetRowTypePosition()
	{
		if( editWithNumber == true )
		{
			// Points are set from width and height only with editWithNumber; point 1 bends the row
			// upward by height, or is averaged from points 0 and 2 when flatLine is set.
			_sortedTransform[0].position = transform.position + transform.right * -width;
			_sortedTransform[2].position = transform.position + transform.right * width;
			if( flatLine == false )
			{
				_sortedTransform[1].position = transform.position + transform.up * height;;
			}
			else
			{
				_sortedTransform[1].position = (_sortedTransform[0].position + _sortedTransform[2].position) / 2;
			}
		}

		SetSecondaryPositions();
	}
	private void SetSecondaryPositions()
	{
		if( addSecondaryControl == true )
		{
			_sortedTransform[3].gameObject.SetActive(true);
			_sortedTransform[4].gameObject.SetActive(true);

			if( editWithNumber == true )
			{
				// The second row is the first shifted by p2 - p0, so it starts exactly where the
				// first ends, at point 2.
				Vector3 distance = _sortedTransform[2].position - _sortedTransform[0].position;
				_sortedTransform[3].position = _sortedTransform[1].position + distance;
				_sortedTransform[4].position = _sortedTransform[2].position + distance;
			}
		}
		else
		{
			_sortedTransform[3].gameObject.SetActive(false);
			_sortedTransform[4].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Quadratic Bezier over control points pointId to pointId+2; pointId 0 is the first row, 2 the
	/// second. Example: id 3 of 7 gives t = 0.5 and weights 0.25, 0.5, 0.25.
	/// </summary>
	private Vector3 GetInterpolatedPositions(int id, int pointId)
	{
		Vector3 tempPos;
		float t;
		int stoneCount = pointId == 0 ? blueStoneCount : secondaryBlueStoneCount;
		t = id / (stoneCount - 1.0f);
		tempPos = (1.0f - t) * (1.0f - t) * _controlPoints[pointId].position 	// (1 - t)^2 * p0
				+ 2.0f * (1.0f - t) * t * _controlPoints[pointId + 1].position 	// 2 * (1 - t) * t * p1
				+ t * t * _controlPoints[pointId + 2].position;					// t * t * p2

		return tempPos;
	}

	void InstantiateRowTypeBlueStone()
	{
		GameObject blueStoneTemp;
		for (int i = 0; i < blueStoneCount; i++) 
		{		
			blueStoneTemp = Instantiate(blueStone, GetInterpolatedPositions(i, 0), Quaternion.identity) as GameObject;
			EditClonedBlueStone(blueStoneTemp, canHover);
		}
		if( addSecondaryControl == true )
		{
			// Starts at 1 because id 0 of the second curve is point 2, where the first row already
			// placed a stone.
			for (int i = 1; i < secondaryBlueStoneCount; i++) 
			{		
				blueStoneTemp = Instantiate(blueStone, GetInterpolatedPositions(i, 2), Quaternion.identity) as GameObject;
				EditClonedBlueStone(blueStoneTemp, canHover);
			}
		}
	}

	void InstantiatePointTypeBluwStone()
	{
		GameObject blueStoneTemp;
		for (int i = 0; i < 3; i++) 
		{		
			blueStoneTemp = Instantiate(blueStone, _sortedTransform[i].position, Quaternion.identity) as GameObject;
			EditClonedBlueStone(blueStoneTemp, false);
		}
	}
	/// <summary>
	/// Expects CollectibleTurn on the prefab's first child and BlueStoneCollect on its root;
	/// triangle stones are flagged so their pickup reports a triple.
	/// </summary>
	void EditClonedBlueStone(GameObject blueStone, bool hover)
	{
		blueStone.transform.parent = transform.parent;
		blueStone.transform.GetChild(0).GetComponent<CollectibleTurn>().canHover = hover;

		if( generationType == GenerationType.Point )
		{
			blueStone.GetComponent<BlueStoneCollect>().trippleCollect = true;
		}
	}
}
