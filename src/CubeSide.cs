/*
 * Tracks one face of a moving cube: which way it points and what colour it shows.
 * GetFaceDirectionOnMove looks up the next facing from the stored currentDirection, a move
 * direction and a oneStep flag, and ChangeDirection stores that result. Touching a ColorGiver
 * copies its colour onto the face, touching a ColorTaker restores the colour saved in OnEnable,
 * and touching Exit flags the parent CubeController. Reset sets a given facing and the saved
 * colour again.
 */
using UnityEngine;

public class CubeSide : MonoBehaviour {

	/// <summary>
	/// This is the key into the lookup table. In this class only ChangeDirection and Reset change
	/// it, but it is public, so other code can set it too.
	/// </summary>
	public FaceDirection currentDirection;
	Color mStartColor;
	public AudioClip colorPick;

	void OnEnable () {
		// The colour on enabling is what ColorTaker tiles and Reset restore. It is read after
		// ChangeColorAccordingToOptions, added before this component, has put the settings colour
		// on the face, and before any tile has recoloured it.
		mStartColor = GetComponent<Renderer>().material.color;
	}
	
	public Color GetColor()
	{
		return GetComponent<Renderer>().material.color;
	}

	public void SetColor(Color newColor)
	{
		GetComponent<Renderer>().material.color = newColor;
	}


	/// <summary>
	/// Reads the state without changing it. With oneStep false, an up or down face turns to the
	/// opposite face on every move: up moved left gives down. With oneStep true, up moved left
	/// gives back instead.
	/// </summary>
	public FaceDirection GetFaceDirectionOnMove(Direction moveDirection, bool oneStep)
	{
		switch (currentDirection)
		{
		case FaceDirection.up:
			switch (moveDirection)
			{
			case Direction.up:
				if (oneStep)
				{
					return FaceDirection.left;
				}
				else
				{
					return FaceDirection.down;
				}
				break;
			case Direction.down:
				if (oneStep)
				{
					return FaceDirection.right;
				}
				else
				{
					return FaceDirection.down;
				}
				break;
			case Direction.left:
				if (oneStep)
				{
					return FaceDirection.back;
				}
				else
				{
					return FaceDirection.down;
				}
				break;
			case Direction.right:
				if (oneStep)
				{
					return FaceDirection.front;
				}
				else
				{
					return FaceDirection.down;
				}
				break;
			}
			break;
		case FaceDirection.down:
			switch (moveDirection)
			{
			case Direction.up:
				if (oneStep)
				{
					return FaceDirection.right;
				}
				else
				{
					return FaceDirection.up;
				}
				break;
			case Direction.down:
				if (oneStep)
				{
					return FaceDirection.left;
				}
				else
				{
					return FaceDirection.up;
				}
				break;
			case Direction.left:
				if (oneStep)
				{
					return FaceDirection.front;
				}
				else
				{
					return FaceDirection.up;
				}
				break;
			case Direction.right:
				if (oneStep)
				{
					return FaceDirection.back;
				}
				else
				{
					return FaceDirection.up;
				}
				break;
			}
			break;
		// A front face keeps its facing on up and down moves, whatever oneStep is. Only left and
		// right moves turn it, and they give back when oneStep is false.
		case FaceDirection.front:
			switch (moveDirection)
			{
			case Direction.up:
				if (oneStep)
				{
					return FaceDirection.front;
				}
				else
				{
					return FaceDirection.front;
				}
				break;
			case Direction.down:
				if (oneStep)
				{
					return FaceDirection.front;
				}
				else
				{
					return FaceDirection.front;
				}
				break;
			case Direction.left:
				if (oneStep)
				{
					return FaceDirection.up;
				}
				else
				{
					return FaceDirection.back;
				}
				break;
			case Direction.right:
				if (oneStep)
				{
					return FaceDirection.down;
				}
				else
				{
					return FaceDirection.back;
				}
				break;
			}
			break;
		// Back mirrors front: up and down moves keep it, and left and right moves give down or up
		// on one step and front otherwise.
		case FaceDirection.back:
			switch (moveDirection)
			{
			case Direction.up:
				if (oneStep)
				{
					return FaceDirection.back;
				}
				else
				{
					return FaceDirection.back;
				}
				break;
			case Direction.down:
				if (oneStep)
				{
					return FaceDirection.back;
				}
				else
				{
					return FaceDirection.back;
				}
				break;
			case Direction.left:
				if (oneStep)
				{
					return FaceDirection.down;
				}
				else
				{
					return FaceDirection.front;
				}
				break;
			case Direction.right:
				if (oneStep)
				{
					return FaceDirection.up;
				}
				else
				{
					return FaceDirection.front;
				}
				break;
			}
			break;
		// Left and right faces are the reverse of front and back: left and right moves keep them,
		// and up and down moves turn them.
		case FaceDirection.left:
			switch (moveDirection)
			{
			case Direction.up:
				if (oneStep)
				{
					return FaceDirection.down;

				}
				else
				{
					return FaceDirection.right;
				}
				break;
			case Direction.down:
				if (oneStep)
				{
					return FaceDirection.up;
				}
				else
				{
					return FaceDirection.right;
				}
				break;
			case Direction.left:
				if (oneStep)
				{
					return FaceDirection.left;
				}
				else
				{
					return FaceDirection.left;
				}
				break;
			case Direction.right:
				if (oneStep)
				{
					return FaceDirection.left;
				}
				else
				{
					return FaceDirection.left;
				}
				break;
			}
			break;
		case FaceDirection.right:
			switch (moveDirection)
			{
			case Direction.up:
				if (oneStep)
				{
					return FaceDirection.up;

				}
				else
				{
					return FaceDirection.left;
				}
				break;
			case Direction.down:
				if (oneStep)
				{
					return FaceDirection.down;
				}
				else
				{
					return FaceDirection.left;
				}
				break;
			case Direction.left:
				if (oneStep)
				{
					return FaceDirection.right;
				}
				else
				{
					return FaceDirection.right;
				}
				break;
			case Direction.right:
				if (oneStep)
				{
					return FaceDirection.right;
				}
				else
				{
					return FaceDirection.right;
				}
				break;
			}
			break;
		}
		// Reached only for a facing or move value that no case handles; the facing then stays as
		// it was.
		return currentDirection;
	}

	/// <summary>
	/// Commits the lookup. Call GetFaceDirectionOnMove alone to preview a move without changing the
	/// face.
	/// </summary>
	public void ChangeDirection(Direction moveDirection, bool oneStep)
	{
		currentDirection = GetFaceDirectionOnMove(moveDirection, oneStep);
	}

	/// <summary>
	/// The two colour branches exclude each other. The Exit check runs on its own and needs this
	/// face's parent to carry a CubeController.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("collider entered. tag: " + other.tag);
		if (other.CompareTag("ColorGiver"))
		{
			showColoredParticle(other.gameObject);
			// Copies the giver's colour as it is at contact time; later changes to the giver do
			// not carry over.
			GetComponent<Renderer>().material.color = other.GetComponent<Renderer>().material.color;
			AudioSource.PlayClipAtPoint(colorPick, transform.position);
			Debug.Log("Color : " + GetComponent<Renderer>().material.color);
		}
		else if (other.CompareTag("ColorTaker"))
		{
			showColoredParticle(other.gameObject);
			// Restores the colour stored in OnEnable rather than a default, so a taker undoes only
			// what givers changed.
			GetComponent<Renderer>().material.color = mStartColor;
			AudioSource.PlayClipAtPoint(colorPick, transform.position);
		}

		if (other.CompareTag("Exit"))
		{
			Debug.Log("exit collider touched");
			transform.parent.GetComponent<CubeController>().hasReachedExit = true;
		}
	}

	/// <summary>
	/// Restores both direction and colour. This relies on OnEnable having already stored the
	/// starting colour.
	/// </summary>
	public void Reset(FaceDirection myDirection)
	{
		currentDirection = myDirection;
		GetComponent<Renderer>().material.color = mStartColor;
	}

	/// <summary>
	/// Looks in go and its children for the first particle system and emits one particle; objects
	/// without one are skipped quietly.
	/// </summary>
	public void showColoredParticle(GameObject go)
	{
		ParticleSystem colorParticles = go.GetComponentInChildren<ParticleSystem>();
		if (colorParticles != null)
		{
			colorParticles.Emit(1);
		}
	}

}
