/*
 * Applies a one-shot change to one transform property of its GameObject (position, rotation as
 * Euler angles, or scale), run from the component's context menu. CurrentValue reads and writes
 * the chosen property in the space set by targetSpace, and Adjust combines adjustValue with it by
 * addition, per-axis multiply, per-axis divide or plain assignment. Adjust saves the value it read
 * in oldValue, so UndoLastAdjust can swap back to it.
 */
using UnityEngine;

public class TransformAdjust : MonoBehaviour
{
	public TransformProperties targetProperties;
	public TransformAdjustCalculation targetCaculation;
	public TransformAdjustSpace targetSpace = TransformAdjustSpace.Self;
	public Vector3 adjustValue;
	/// <summary>
	/// Value read at the start of the last Adjust; it starts at zero, so an undo before any Adjust
	/// writes zero to the property.
	/// </summary>
	Vector3 oldValue = Vector3.zero;

	/// <summary>
	/// Rotation goes through Euler angles in degrees, so a value can read back different but
	/// equivalent, e.g. -10 is read as 350.
	/// </summary>
	public Vector3 CurrentValue
	{
		get
		{
			if (targetProperties == TransformProperties.Position)
			{
				if (targetSpace == TransformAdjustSpace.Self)
				{
					return transform.localPosition;
				}
				else if (targetSpace == TransformAdjustSpace.Local)
				{
					return transform.localPosition;
				}
				else
				{
					return transform.position;
				}
			}
			else if (targetProperties == TransformProperties.Rotaition)
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
				{
					return transform.localRotation.eulerAngles;
				}
				else
				{
					return transform.rotation.eulerAngles;
				}
			}
			else
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
				{
					return transform.localScale;
				}
				else
				{
					return transform.localScale;
				}
			}
		}
		set
		{
			if (targetProperties == TransformProperties.Position)
			{
				if (targetSpace == TransformAdjustSpace.Self)
				{
					transform.localPosition = value;
				}
				else if (targetSpace == TransformAdjustSpace.Local)
				{
					transform.localPosition = value;
				}
				else
				{
					transform.position = value;
				}
			}
			else if (targetProperties == TransformProperties.Rotaition)
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
				{
					transform.localRotation = Quaternion.Euler(value);
				}
				else
				{
					transform.rotation = Quaternion.Euler(value);
				}
			}
			else
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
				{
					transform.localScale = value;
				}
				else
				{
					transform.localScale = value;
				}
			}
		}
	}

	void Start()
	{

	}

	void Update()
	{

	}
	[ContextMenu("Adjust")]
	public void Adjust()
	{
		// Saved before any branch, so undo also restores the old value when Translate or Rotate
		// moves the transform instead of the setter.
		oldValue = CurrentValue;
		switch (targetCaculation)
		{
			case TransformAdjustCalculation.Addition:
				{
					// Self and world position or rotation use Translate or Rotate, so the offset
					// follows the object's own axes or the world axes; e.g. Self (0,0,1) moves one
					// unit along the object's forward direction.
					if (targetSpace == TransformAdjustSpace.Local || targetProperties == TransformProperties.Scale)
					{
						CurrentValue = adjustValue + oldValue;
					}
					else if (targetSpace == TransformAdjustSpace.Self)
					{
						if (targetProperties == TransformProperties.Position)
						{
							transform.Translate(adjustValue, Space.Self);
						}
						else if (targetProperties == TransformProperties.Rotaition)
						{
							transform.Rotate(adjustValue, Space.Self);
						}
					}
					else
					{
						if (targetProperties == TransformProperties.Position)
						{
							transform.Translate(adjustValue, Space.World);
						}
						else if (targetProperties == TransformProperties.Rotaition)
						{
							transform.Rotate(adjustValue, Space.World);
						}
					}
				}
				break;
			// Per-axis product, e.g. old (2,3,4) times (2,0,0.5) gives (4,0,2).
			case TransformAdjustCalculation.multiply:
				{
					Vector3 tarValue;
					tarValue.x = oldValue.x * adjustValue.x;
					tarValue.y = oldValue.y * adjustValue.y;
					tarValue.z = oldValue.z * adjustValue.z;
					CurrentValue = tarValue;
				}
				break;
			// An axis whose divisor is not above float.Epsilon in size keeps its old value, e.g.
			// (6,6,6) divided by (2,0,3) gives (3,6,2).
			case TransformAdjustCalculation.Divide:
				{
					Vector3 tarValue = oldValue;
					if (Mathf.Abs(adjustValue.x) > float.Epsilon)
					{
						tarValue.x = oldValue.x / adjustValue.x;
					}

					if (Mathf.Abs(adjustValue.y) > float.Epsilon)
					{
						tarValue.y = oldValue.y / adjustValue.y;
					}

					if (Mathf.Abs(adjustValue.z) > float.Epsilon)
					{
						tarValue.z = oldValue.z / adjustValue.z;
					}
					CurrentValue = tarValue;
				}
				break;
			case TransformAdjustCalculation.SetValue:
				{
					CurrentValue = adjustValue;
				}
				break;
		}
	}
	[ContextMenu("UndoLastAdjust")]
	public void UndoLastAdjust()
	{
		// A swap rather than a plain restore lets a second call redo the adjustment; it writes
		// through CurrentValue, so it uses whatever property and space are set now.
		Vector3 temp = CurrentValue;
		CurrentValue = oldValue;
		oldValue = temp;
	}
}
