/*
 * Represents one board cell on a board of ten-cell rows: it stores the numbers of its six
 * neighbours, with 0 meaning no neighbour at the edge, plus its terrain state and overlay colours.
 * Green marks a move target, Red an attack target and Orange a cell that is both, with Corner as
 * the plain sprite. Pad and GameMaster call Distance, Attack and the clear methods to redraw the
 * overlays. IsTouched turns a tap into a move search, the end of the active boat's action, or an
 * attack.
 */
using UnityEngine;

public class GridItem : MonoBehaviour {

	//State
	public enum GridState
	{
		Sea,
		Wave,
		Wirl,
		LowWater
	}
	
	public enum MoveState
	{
		none,
		Up,	
		Down,
		Right,
		Left,
		//Zij aan zij
		LeftUp,
		RightUp,
		RightDown,
		LeftDown,
		Top,
		Bottom
	}

	//Values
	public GameObject GameMaster;
	public GameObject Creator;
	public GameObject Textmesh;
    public GameObject BonusOnGrid;
	
	/// <summary>
	/// Cell number, starting at 1, from which all neighbour numbers are derived.
	/// </summary>
	public int GridNummer;
	public GameObject BoatOnGrid;

	public Sprite Sea;
	public Sprite Wave;
	public Sprite Wirl;
	public Sprite LowWater;

	public Sprite Corner;
	public Sprite Hover;

	//Movement Pads
	public Sprite Green;
	public Sprite Orange;
	public Sprite Red;
	public Sprite Select;

	public GridState gridState;
	public MoveState moveState;

	public bool Selected;
	public bool Active;
	public bool Range;
	public bool showRange;
	public bool canMove;
	/// <summary>
	/// Selects which of the two neighbour offset patterns SetupGridItem uses.
	/// </summary>
	public bool half;
	
	//Surrounding grids
	public int Up;
	public int RightUp;
	public int RightDown;
	public int Down;
	public int LeftDown;
	public int LeftUp;

    #region Public functions
	
	/// <summary>
	/// Computes neighbours, then zeros those off the board for edge cells and sets moveState to the
	/// edge kind, and finally shows the number on the text mesh. Example without half, cell 25: Up
	/// 15, RightUp 24, RightDown 34, Down 35, LeftDown 36, LeftUp 26.
	/// </summary>
	public void SetupGridItem()
	{
		//Setup surrounding grids
		if (half == true)
		{
			// Example with half, cell 25: Up 15, RightUp 14, RightDown 24, Down 35, LeftDown 26,
			// LeftUp 16.
			Up = GridNummer - 10;
			RightUp = GridNummer - 11;
			RightDown = GridNummer - 1;
			Down = GridNummer + 10;
			LeftDown = GridNummer + 1;
			LeftUp = GridNummer - 9;
		}
		
		else
		{
			Up = GridNummer - 10;
			RightUp = GridNummer - 1;
			RightDown = GridNummer + 9;
			Down = GridNummer + 10;
			LeftDown = GridNummer + 11;
			LeftUp = GridNummer + 1;
		}
		
		//Animate Select
		//Left Up
		if (GridNummer == 1)
		{
			moveState = MoveState.RightUp;
			Up = 0;
			RightUp = 0;
			RightDown = 0;
			LeftUp = 0;
		}

		//Right Up
		else if(GridNummer == 10)
		{
			moveState = MoveState.LeftUp;
			Up = 0;
			LeftDown = 0;
			LeftUp = 0;
		}

		//TOP
		else if (GridNummer == 2 | GridNummer == 4 | GridNummer == 6 | GridNummer == 8)
		{
			moveState = MoveState.Top;
			Up = 0;
		}

		//UP
		else if (GridNummer == 3 | GridNummer == 5 | GridNummer == 7 | GridNummer == 9)
		{
			moveState = MoveState.Up;
			LeftUp = 0;
			Up = 0;
			RightUp = 0;
		}

		//Left Down
		else if (GridNummer == 141)
		{
			moveState = MoveState.RightDown;
			RightUp = 0;
			RightDown = 0;
			Down = 0;
		}

		//Right Down
		else if (GridNummer == 150)
		{
			moveState = MoveState.LeftDown;
			RightDown = 0;
			Down = 0;
			LeftDown = 0;
			LeftUp = 0;
		}

		//Bottom
		else if (GridNummer == 142 | GridNummer == 144 | GridNummer == 146 | GridNummer == 148)
		{
			moveState = MoveState.Down;
			RightDown = 0;
			Down = 0;
			LeftDown = 0;
		}

		//Down
		else if (GridNummer == 143 | GridNummer == 145 | GridNummer == 147 | GridNummer == 149)
		{
			moveState = MoveState.Bottom;
			Down = 0;
		}

		//Right
		else if (GridNummer == 11 |GridNummer == 21 |GridNummer == 31 |GridNummer == 41 |GridNummer == 51 |GridNummer == 61 |GridNummer == 71 |GridNummer == 81 |GridNummer == 91 |GridNummer == 101 |GridNummer == 111 |GridNummer == 121 |GridNummer == 131 |GridNummer == 141 |GridNummer == 151 |GridNummer == 161 |GridNummer == 171 |GridNummer == 181 |GridNummer == 191)
		{
			// Cells in the Right list lose only RightUp and RightDown; the rest keep the offsets
			// computed above.
			moveState = MoveState.Right;
			RightUp = 0;
			RightDown = 0;
		}
		
		//Left
		else if (GridNummer == 10 | GridNummer == 20 | GridNummer == 30 | GridNummer == 40 | GridNummer == 50 | GridNummer == 60 | GridNummer == 70 | GridNummer == 80 | GridNummer == 90 | GridNummer == 100 | GridNummer == 110 | GridNummer == 120 | GridNummer == 130 | GridNummer == 140 | GridNummer == 150 | GridNummer == 160 | GridNummer == 170 | GridNummer == 180 | GridNummer == 190)
		{
			moveState = MoveState.Left;
			LeftDown = 0;
			LeftUp = 0;
		}

		Textmesh.GetComponent<TextMesh>().text = "" + GridNummer;
	}
	
	/// <summary>
	/// Marks the cell Green and Active as a move target, but only when canMove is false, the cell
	/// is empty and the active boat is tagged TeamA.
	/// </summary>
	public void Distance()
	{
		if (canMove == false)
		{
			if (BoatOnGrid == null && GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamA")
			{	
				GetComponent<SpriteRenderer>().sprite = Green;
				Active = true;
			}
		}
	}
	
	public void Clear()
	{
		GetComponent<SpriteRenderer>().sprite = Corner;
		Active = false;
	}
	
	/// <summary>
	/// Resets to plain and inactive, but keeps Red while the cell is still an attack target.
	/// </summary>
	public void ClearDistance()
	{	
		Clear();
		if (showRange)
		{
			GetComponent<SpriteRenderer>().sprite = Red;
		}
	}
	
	/// <summary>
	/// An empty cell shown in range turns Red, or Orange if it is also a move target; a cell
	/// holding a boat with a different tag turns Red. Range becomes true in every case, even when
	/// the sprite is unchanged.
	/// </summary>
	public void Attack(bool show)
	{
		// The non-short-circuit & evaluates ActiveBoat.tag even when show is false.
		if (show == true & GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamA" & BoatOnGrid == null)
		{
			if(!Active)
			{
				GetComponent<SpriteRenderer>().sprite = Red;
			}
			else
			{
				GetComponent<SpriteRenderer>().sprite = Orange;
			}
			showRange = true;
		}
		
		else if (GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamA" & BoatOnGrid != null)
		{
			if (BoatOnGrid.tag != GameMaster.GetComponent<Teams>().ActiveBoat.tag)
			{
				GetComponent<SpriteRenderer>().sprite = Red;
				showRange = true;
			}
		}
		
		Range = true;
	}
	
	/// <summary>
	/// Restores Green or plain according to Active and clears both range flags.
	/// </summary>
	public void AttackOff()
	{
		if (!Active)
		{
			GetComponent<SpriteRenderer>().sprite = Corner;
		}

		else if (Active)
		{
			GetComponent<SpriteRenderer>().sprite = Green;
		}
		
		Range = false;
		showRange = false;
	}
	
	/// <summary>
	/// Like AttackOff for colour, but keeps Red or Orange while showRange is set, and clears only
	/// Selected.
	/// </summary>
	public void SelectOff()
	{
		//Wanted to select this grid again, active
		if (!Active)
		{
			GetComponent<SpriteRenderer>().sprite = Corner;

		}

		else if (Active)
		{
			GetComponent<SpriteRenderer>().sprite = Green;
		}

		//Is still attackgrid so STILL red
		if (showRange) {
			if (!Active) {
				GetComponent<SpriteRenderer>().sprite = Red;
			} else if (Active) {
				GetComponent<SpriteRenderer>().sprite = Orange;

			}
		}
		Selected = false;
	}
	
	public void IsTouched()
	{
		// Taps count only during LevelPlaying, with an active boat that is not tagged TeamB and
		// with the bonus info hidden.
		if (GameMaster.GetComponent<GameMaster>().levelState != global::GameMaster.LevelState.LevelPlaying)
		{
		    return ;
		}

		if (GameMaster.GetComponent<Teams>().ActiveBoat == null)
		{
			return;
		}

		if (GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamB")
		{
			return;
		}

        if (GameMaster.GetComponent<Interface>().showBonusInfo)
        {
            return;
        }

        //Empty grid and Active
        if (BoatOnGrid == null && Active)
		{
			//Check for moves
			Debug.Log("Start search");
			// Pad works out the move toward this cell number.
			Creator.GetComponent<Pad>().SearchPad(GridNummer);
		}
		
		//Height on the Grid there stands a Boat/Obj
		else if (BoatOnGrid != null)
		{
			// Tapping the active boat before it has moved (Pad.canMove is still false) ends its
			// action after a short attack timer.
			if (BoatOnGrid.transform == GameMaster.GetComponent<Teams>().ActiveBoat && Creator.GetComponent<Pad>().canMove == false)
			{
				Debug.Log("Go next!");
				GameMaster.GetComponent<Teams>().TimerAttack = 0.2F;
				Creator.GetComponent<Pad>().ClearDistance();
            }
			
			//Active grid
			else if (Range == true)
			{
				// Targets must carry a tag different from the active boat's and must not be tagged
				// TowerA.
				if (BoatOnGrid.tag != GameMaster.GetComponent<Teams>().ActiveBoat.tag && BoatOnGrid.tag != "TowerA")
				{
					Debug.Log("In Attack Range");
					GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().Attack(BoatOnGrid);
					Creator.GetComponent<Pad>().ClearDistance();
				}

				else
				{
					Debug.Log("Can't attack friendly");
				}
			}
			
			else
			{
				Debug.Log("Out Attack Range");
			}
		}
	}
	
	public void TutorialSetMove()
	{

	}

    /// <summary>
    /// Removes the whole cell GameObject.
    /// </summary>
    public void destroyObject()
    {
        Destroy(gameObject);
    }

    #endregion
}
