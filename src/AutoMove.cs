/*
 * Runs the AI turn for boats tagged TeamB on a hex tile grid, and separately decides whether a
 * boat that was hit can strike back. DistGrids fills ListAuto with rings of tiles ordered by step
 * distance from a start tile. GridFinder reads those rings to measure how far the active boat's
 * closedTarget is. AutoMoveFinder then gathers candidate tiles from the Pad component's ListDist,
 * sorts them by world distance to the target, and either checks attack range through
 * PadAttackRange or raises Move. Update steps through the public flags StartAutoMove, FindGrid,
 * Move, AcceptMove and LookIfCounter, with Timer turning countdowns into flags, so each stage runs
 * on a later frame than the one that set it up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Expects Pad, CreateMap and PadAttackRange components on the same GameObject, all fetched with
/// GetComponent, and a Pad whose GameMaster carries a Teams component.
/// </summary>
public class AutoMove : MonoBehaviour 
{
    /// <summary>
    /// Boat being approached; copied from the active boat's closedTarget in the FindGrid stage and
    /// used as the reference point for every sort of PadList.
    /// </summary>
    public GameObject Target;
    /// <summary>
    /// Candidate destination tiles for the current move, rebuilt by AutoMoveFinder and InRangeMove;
    /// after sorting, index 0 is the tile nearest Target in world space.
    /// </summary>
    public List<GameObject> PadList = new List<GameObject>();
    /// <summary>
    /// Rings around the start tile: entry j holds tiles j + 1 steps away. It must hold at least one
    /// entry, since DistGrids writes ring 0 by index, and its length caps how far the search
    /// reaches.
    /// </summary>
    public List<ListAutoInfo> ListAuto = new List<ListAutoInfo>();
    /// <summary>
    /// Tiles from PadList that InRangeLook matched against PadAttackRange ring Range - 1.
    /// </summary>
    public List<GameObject> InRange = new List<GameObject>();
    /// <summary>
    /// When true, AutoMoveFinder takes every ring up to its distance even when asked for the
    /// exact-distance ring only.
    /// </summary>
    public bool FirstTime;
    public int Range;
    public int MaxMove;
    /// <summary>
    /// MaxMove + Range, the farthest target distance the boat can close and still fire at in one
    /// turn.
    /// </summary>
    int MaxInRange;
    /// <summary>
    /// StartNumber of Target, the tile index GridFinder looks for in the rings.
    /// </summary>
    public int GridNummer;
    public bool FindGrid;
    public bool StartAutoMove;
    public bool Move;
    public bool AcceptMove;
    /// <summary>
    /// Set by AutoMoveFinder when it takes all rings up to a distance; tells the Move stage to pick
    /// a tile directly instead of retrying with a wider search.
    /// </summary>
    bool MoveToClosed;
    int dist = 0;
    int start;
    bool isfound;
    /// <summary>
    /// Countdown that raises FindGrid when it drops below zero; TimerMove does the same for
    /// AcceptMove.
    /// </summary>
    float TimerFindGrid;
    public float TimerMove = 0f;
    public int Counter = 0;
    public bool LookIfCounter;
    /// <summary>
    /// Reach used both to stop DistGrids early and to decide whether the strike back happens.
    /// </summary>
    public int CounterRange;
    /// <summary>
    /// Tile index of the last boat passed to CounterAttack; FindCounterRange searches the rings for
    /// it.
    /// </summary>
    public int CounterGrid;

    GameObject Attacker;
    GameObject CounterAttacker;

    CreateMap cr;

    /// <summary>
    /// Returns the turn to idle by emptying rings and lists and clearing flags and countdowns;
    /// MoveToClosed, LookIfCounter and Target keep their values.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < ListAuto.Count; i++)
        {
            ListAuto[i].Distance.Clear();
        }
        PadList.Clear();
        InRange.Clear();
        StartAutoMove = false;
        FindGrid = false;
        Move = false;
        AcceptMove = false;
        isfound = false;
        TimerFindGrid = 0f;
        TimerMove = 0f;
    }

    // Use this for initialization
    void Awake()
    {
        // Cached map; DistGrids reads neighbour tiles through it.
        cr = GetComponent<CreateMap>();
    }

    // Update is called once per frame
    void Update()
    {
        // Stage 1: read the active boat's start tile, move and attack reach, and begin building
        // rings. The flag is cleared even when another team is active, so the request is dropped
        // rather than retried.
        if (StartAutoMove)
        {
            Pad pad = GetComponent<Pad>();
            if (pad.GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamB")
            {
                for (int i = 0; i < ListAuto.Count; i++)
                {
                    ListAuto[i].Distance.Clear();
                }
                start = pad.GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().StartNumber;
                MaxMove = pad.GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().MaxMove;
                Range = pad.GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().RangeAttack;
                StartCoroutine(DistGrids(false));
                // A tiny countdown, so Timer raises FindGrid on a later frame once Time.deltaTime
                // pushes it below zero.
                TimerFindGrid = 0.001f;
            }
            else
            {
            }
            StartAutoMove = false;
        }
        // Stage 2: once a closedTarget exists, record it with the boat's reach and measure its
        // distance. FindGrid is cleared only on that branch, so with no target or another team
        // active the check repeats every frame.
        if (FindGrid)
        {
            Pad pad = GetComponent<Pad>();
            if (pad.GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamB")
            {
                if (pad.GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().closedTarget != null)
                {
                    Target = pad.GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().closedTarget;
                    Range = pad.GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().RangeAttack;
                    MaxMove = pad.GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().MaxMove;
                    GridNummer = Target.GetComponent<Boat>().StartNumber;
                    // For MaxMove 3 and Range 2 this is 5: a target five rings away can be reached
                    // by moving three and firing two.
                    MaxInRange = MaxMove + Range;
                    FindGrid = false;
                    StartCoroutine(GridFinder());
                }
                else
                {
                }
            }
            else
            {
            }
        }
        // Stage 3: choose the destination tile or widen the search.
        if (Move)
        {
            Pad pad = GetComponent<Pad>();
            if (pad.GameMaster.GetComponent<Teams>().ActiveBoat != null)
                if (pad.GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamB")
                {
                    // A nonempty list built without MoveToClosed whose nearest tile has canMove
                    // true leads to a fresh MaxMove search, and boats with Range above 1 also go
                    // through the attack-range check. The return skips the AcceptMove, Timer and
                    // counter checks for this frame.
                    if (PadList.Count > 0 && !MoveToClosed && PadList[0].GetComponent<GridItem>().canMove)
                    {
                        if (Range > 1)
                        {
                            Move = false;
                            StartCoroutine(AutoMoveFinder(MaxMove, false, true));
                            return;
                        }
                        else
                        {
                            Move = false;
                            StartCoroutine(AutoMoveFinder(MaxMove, false, false));
                            return;
                        }
                    }
                    else
                    {
                        // Otherwise the nearest tile with canMove false, in sorted order, becomes
                        // Pad.endGrid and shows its Select sprite, and stop keeps later matches
                        // from overriding it. If no tile qualifies, no TimerMove is set and
                        // AcceptMove is never reached.
                        bool stop = false;
                        for (int i = 0; i < PadList.Count; i++)
                        {
                            if (!stop && PadList[i].GetComponent<GridItem>().canMove == false)
                            {
                                GetComponent<Pad>().endGrid = PadList[i].GetComponent<GridItem>().GridNummer;
                                PadList[i].GetComponent<SpriteRenderer>().sprite = PadList[i].GetComponent<GridItem>().Select;
                                stop = true;
                                Move = false;
                                // The chosen tile stays highlighted for 0.3 seconds before Timer
                                // raises AcceptMove.
                                TimerMove = 0.3f;
                            }
                        }
                        MoveToClosed = false;
                    }
                }
                else
                {
                }
            // Runs whether or not ActiveBoat is null, since the null check above has no braces and
            // covers only the TeamB test.
            Move = false;
        }
        // Stage 4: after the highlight delay, hand over to Pad.MakePad, again only for TeamB.
        if (AcceptMove)
        {
            Pad pad = GetComponent<Pad>();
            if (pad.GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamB")
            {
                GetComponent<Pad>().MakePad();
            }
            else
            {
            }
            AcceptMove = false;
        }
        Timer();
        // Raised at the end of DistGrids(true), so the counter decision waits until that ring
        // building has finished.
        if (LookIfCounter)
        {
            FindCounterRange();
            LookIfCounter = false;
        }
    }

    /// <summary>
    /// Each countdown is decremented while positive. On the frame it crosses below zero it is reset
    /// to 0 and its flag raised, so a countdown landing on exactly 0 raises nothing.
    /// </summary>
    void Timer()
    {
        if (TimerFindGrid > 0)
            TimerFindGrid -= Time.deltaTime;
        if (TimerFindGrid < 0)
        {
            TimerFindGrid = 0;
            FindGrid = true;
        }
        if (TimerMove > 0)
            TimerMove -= Time.deltaTime;
        if (TimerMove < 0)
        {
            TimerMove = 0;
            AcceptMove = true;
        }
    }

    /// <summary>
    /// Finds which ring holds the target's tile, requiring a boat on it, and picks how far to move.
    /// The last matching ring wins, and one ring is scanned per yield.
    /// </summary>
    IEnumerator GridFinder()
    {
        isfound = false;
        int distGrid = 0;
        for (int j = 0; j < ListAuto.Count; j++)
        {
            for (int i = 0; i < ListAuto[j].Distance.Count; i++)
            {
                if (GridNummer == ListAuto[j].Distance[i].GetComponent<GridItem>().GridNummer)
                {
                    if (ListAuto[j].Distance[i].GetComponent<GridItem>().BoatOnGrid != null)
                    {
                        isfound = true;
                        // Ring index j holds tiles j + 1 steps away, so distGrid is the step
                        // distance.
                        distGrid = j + 1;
                    }
                }
            }
            yield return new WaitForSeconds(0.001f);
        }

        MoveToClosed = false;

        if (isfound)
        {
            // Already within attack reach, so no move is started and the Move stage is not
            // entered.
            if (Range >= distGrid)
            {
            }

            else if (MaxInRange >= distGrid)
            {
                // Example: with Range 2 and MaxMove 3, a target 4 rings away is within MaxInRange
                // 5, so GoAtRange is 2 and AutoMoveFinder offers only ListDist ring index 1.
                int GoAtRange = distGrid - Range;
                StartCoroutine(AutoMoveFinder(GoAtRange, true, false));   
            }
            else
            {
                // The target is beyond MaxInRange, or was not found, so the boat moves the full
                // MaxMove toward it.
                StartCoroutine(AutoMoveFinder(MaxMove, false, false));
            }
        }
        else
        {
            StartCoroutine(AutoMoveFinder(MaxMove, false, false));
        }
        yield return new WaitForSeconds(0.001f);
    }

    /// <summary>
    /// Fills PadList from the Pad's ListDist rings, sorts it toward Target, then either checks
    /// attack range or raises Move. With max false or FirstTime true, rings 0 through moveDist - 1
    /// are all taken; with max true alone only ring moveDist - 1 is taken, so moveDist 2 adds just
    /// ring index 1.
    /// </summary>
    public IEnumerator AutoMoveFinder(int moveDist, bool max, bool inRange)
    {
        Pad pad = GetComponent<Pad>();
        PadList.Clear();
        int Distance = moveDist;
        if (max == false)
            MoveToClosed = true;

        for (int i = 0; i < pad.ListDist.Count; i++)
        {
            if ((moveDist == i + 1 || FirstTime == true || max == false) && Distance > 0)
            {
                for (int j = 0; j < pad.ListDist[i].Distance.Count; j++)
                {
                    PadList.Add(pad.ListDist[i].Distance[j]);
                }
                // Counts only rings actually added, so the all-rings mode stops after moveDist of
                // them.
                Distance--;
            }
            yield return new WaitForSeconds(0.001f);
        }
        SortTargetsByDistance();
        // inRange sends the sorted list through PadAttackRange; otherwise the Move stage picks
        // from it on a later Update.
        if (inRange)
        {
            InRangeOrNot();
        }
        else
        {
            Move = true;
        }

    }

    /// <summary>
    /// Sorts by ascending world distance from each tile to Target, so Target must already be set;
    /// List.Sort is unstable, so equal distances keep no fixed order.
    /// </summary>
    void SortTargetsByDistance()
    {
        PadList.Sort((t1, t2) => Vector3.Distance(t1.transform.position, Target.transform.position).CompareTo(Vector3.Distance(t2.transform.position, Target.transform.position)));
    }

    /// <summary>
    /// Sets up PadAttackRange around the target's tile: its start becomes the target's StartNumber,
    /// its ListAttack rings and InRange are emptied, and DistRange is started. InRangeLook reads
    /// ListAttack.
    /// </summary>
    public void InRangeOrNot()
    {
        PadAttackRange pad = GetComponent<PadAttackRange>();
        pad.start = Target.GetComponent<Boat>().StartNumber;
        for (int i = 0; i < pad.ListAttack.Count; i++)
        {
            pad.ListAttack[i].Distance.Clear();
        }
        InRange.Clear();
        pad.dontShowRange = false;
        StartCoroutine(pad.DistRange(false, false, true));
    }

    /// <summary>
    /// Examines only the ListAttack ring at index Range - 1 and keeps every PadList tile with the
    /// same GridNummer and canMove false. A Range of 0, or one beyond ListAttack's length, matches
    /// nothing and falls back.
    /// </summary>
    public void InRangeLook()
    {
        PadAttackRange pad = GetComponent<PadAttackRange>();
        pad.dontShowRange = true;
        bool isInRange = false;
         for (int i = 0; i < pad.ListAttack.Count; i++)
        {
            if(!isInRange && (Range - 1) == i)
            {
                for (int j = 0; j < pad.ListAttack[i].Distance.Count; j++)
                {
                    for (int k = 0; k < PadList.Count; k++)
                    {
                        if (pad.ListAttack[i].Distance[j].GetComponent<GridItem>().GridNummer == PadList[k].GetComponent<GridItem>().GridNummer && !PadList[k].GetComponent<GridItem>().canMove)
                        {
                            InRange.Add(PadList[k]);
                            isInRange = true;
                        }
                    }
                }
            }
            else
            {
            }
        }
        if (isInRange)
        {
            InRangeMove();
        }
        else
        {
            // No tile lies exactly Range steps away, so the boat makes a full MaxMove approach.
            StartCoroutine(AutoMoveFinder(MaxMove, false, false));
        }
    }

    /// <summary>
    /// Replaces PadList with the canMove false tiles from InRange, and an empty result falls back
    /// to a full MaxMove search. Move is raised before sorting, but the sort completes within this
    /// call, before Update next reads the flag.
    /// </summary>
    public void InRangeMove()
    {
        PadList.Clear();
        for (int i = 0; i < InRange.Count; i++)
        {
            if (!InRange[i].GetComponent<GridItem>().canMove)
            {
                PadList.Add(InRange[i]);
            }
        }
        if (PadList.Count == 0)
        {
            StartCoroutine(AutoMoveFinder(MaxMove, false, false));
            return;
        }
        Move = true;  
        SortTargetsByDistance();
    }


    /// <summary>
    /// Builds ListAuto rings outward from tile start. A neighbour index of 0 means no neighbour,
    /// and a tile joins a ring only if its canMove is false or it holds a boat. Ring 0 takes the
    /// direct neighbours of start, and each later ring i expands every tile of ring i - 1. It
    /// yields once per ring, so building spreads over frames.
    /// </summary>
    public IEnumerator DistGrids(bool isCounter)
    {
        // GridList is indexed by tile number, so start must be a valid index into it.
        GridItem gri = GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>();

        //Up
        dist++;
        if (gri.Up != 0 && (cr.GridList[gri.Up].GetComponent<GridItem>().canMove == false || cr.GridList[gri.Up].GetComponent<GridItem>().BoatOnGrid != null))
        {

            int gridNummer = cr.GridList[start].GetComponent<GridItem>().Up;
            ListAuto[0].Distance.Add(cr.GridList[gridNummer]);
        }
        //LeftUp
        if (gri.LeftUp != 0 && (cr.GridList[gri.LeftUp].GetComponent<GridItem>().canMove == false || cr.GridList[gri.LeftUp].GetComponent<GridItem>().BoatOnGrid != null))
        {

            int gridNummer = cr.GridList[start].GetComponent<GridItem>().LeftUp;
            ListAuto[0].Distance.Add(cr.GridList[gridNummer]);
        }
        //LeftDown
        if (gri.LeftDown != 0 && (cr.GridList[gri.LeftDown].GetComponent<GridItem>().canMove == false || cr.GridList[gri.LeftDown].GetComponent<GridItem>().BoatOnGrid != null))
        {

            int gridNummer = cr.GridList[start].GetComponent<GridItem>().LeftDown;
            ListAuto[0].Distance.Add(cr.GridList[gridNummer]);
        }

        if (gri.Down != 0 && (cr.GridList[gri.Down].GetComponent<GridItem>().canMove == false || cr.GridList[gri.Down].GetComponent<GridItem>().BoatOnGrid != null))
        {
            int gridNummer = cr.GridList[start].GetComponent<GridItem>().Down;
            ListAuto[0].Distance.Add(cr.GridList[gridNummer]);
        }
        if (gri.RightDown != 0 && (cr.GridList[gri.RightDown].GetComponent<GridItem>().canMove == false || cr.GridList[gri.RightDown].GetComponent<GridItem>().BoatOnGrid != null))
        {

            int gridNummer = cr.GridList[start].GetComponent<GridItem>().RightDown;
            ListAuto[0].Distance.Add(cr.GridList[gridNummer]);
        }
        if (gri.RightUp != 0 && (cr.GridList[gri.RightUp].GetComponent<GridItem>().canMove == false || cr.GridList[gri.RightUp].GetComponent<GridItem>().BoatOnGrid != null))
        {

            int gridNummer = cr.GridList[start].GetComponent<GridItem>().RightUp;
            ListAuto[0].Distance.Add(cr.GridList[gridNummer]);
        }
        yield return new WaitForSeconds(0.001f);
        bool stops = false;
        for (int i = 0; i < ListAuto.Count; i++)
        {
            // Ring 0 is already filled, so the pass with i = 0 does nothing.
            int N = i - 1;
            if (N >= 0 && stops == false)
            {


                dist++;
                for (int j = 0; j < ListAuto[N].Distance.Count; j++)
                {
                    //Up
                    if (ListAuto[N].Distance[j].GetComponent<GridItem>().Up != 0)
                    {
                        int gi = ListAuto[N].Distance[j].GetComponent<GridItem>().Up;
                        if (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null)
                        {
                            bool isOk = false;
                            // k runs through rings 0 to i, including the ring being built, so a
                            // tile reached from two parents is added once.
                            for (int k = 0; k < ListAuto.Count; k++)
                            {
                                if (i > k - 1)
                                {
                                    for (int z = 0; z < ListAuto[k].Distance.Count; z++)
                                        if (ListAuto[k].Distance[z].GetComponent<GridItem>().GridNummer == ListAuto[N].Distance[j].GetComponent<GridItem>().Up)
                                        {
                                            isOk = true;
                                        }

                                }
                            }
                            if (!isOk && (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null))
                            {
                                ListAuto[i].Distance.Add(cr.GridList[gi]);
                            }
                        }
                    }
                    //LeftUp
                    if (ListAuto[N].Distance[j].GetComponent<GridItem>().LeftUp != 0)
                    {
                        int gi = ListAuto[N].Distance[j].GetComponent<GridItem>().LeftUp;
                        if (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null)
                        {
                            bool isOk = false;
                            for (int k = 0; k < ListAuto.Count; k++)
                            {
                                if (i > k - 1)
                                {
                                    for (int z = 0; z < ListAuto[k].Distance.Count; z++)
                                        if (ListAuto[k].Distance[z].GetComponent<GridItem>().GridNummer == ListAuto[N].Distance[j].GetComponent<GridItem>().LeftUp)
                                        {
                                            isOk = true;
                                        }

                                }
                            }
                            if (!isOk && (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null))
                            {
                                ListAuto[i].Distance.Add(cr.GridList[gi]);
                            }
                        }
                    }
                    //LeftDown
                    if (ListAuto[N].Distance[j].GetComponent<GridItem>().LeftDown != 0)
                    {
                        int gi = ListAuto[N].Distance[j].GetComponent<GridItem>().LeftDown;
                        if (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null)
                        {
                            bool isOk = false;
                            for (int k = 0; k < ListAuto.Count; k++)
                            {
                                if (i > k - 1)
                                {
                                    for (int z = 0; z < ListAuto[k].Distance.Count; z++)
                                        if (ListAuto[k].Distance[z].GetComponent<GridItem>().GridNummer == ListAuto[N].Distance[j].GetComponent<GridItem>().LeftDown)
                                        {
                                            isOk = true;
                                        }

                                }
                            }
                            if (!isOk && (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null))
                            {
                                ListAuto[i].Distance.Add(cr.GridList[gi]);
                            }
                        }
                    }
                    if (ListAuto[N].Distance[j].GetComponent<GridItem>().Down != 0)
                    {
                        int gi = ListAuto[N].Distance[j].GetComponent<GridItem>().Down;
                        if (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null)
                        {
                            bool isOk = false;
                            for (int k = 0; k < ListAuto.Count; k++)
                            {
                                if (i > k - 1)
                                {
                                    for (int z = 0; z < ListAuto[k].Distance.Count; z++)
                                        if (ListAuto[k].Distance[z].GetComponent<GridItem>().GridNummer == ListAuto[N].Distance[j].GetComponent<GridItem>().Down)
                                        {
                                            isOk = true;
                                        }

                                }
                            }
                            if (!isOk && (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null))
                            {
                                ListAuto[i].Distance.Add(cr.GridList[gi]);
                            }
                        }
                    }
                    if (ListAuto[N].Distance[j].GetComponent<GridItem>().RightDown != 0)
                    {
                        int gi = ListAuto[N].Distance[j].GetComponent<GridItem>().RightDown;
                        if (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null)
                        {
                            bool isOk = false;
                            for (int k = 0; k < ListAuto.Count; k++)
                            {
                                if (i > k - 1)
                                {
                                    for (int z = 0; z < ListAuto[k].Distance.Count; z++)
                                        if (ListAuto[k].Distance[z].GetComponent<GridItem>().GridNummer == ListAuto[N].Distance[j].GetComponent<GridItem>().RightDown)
                                        {
                                            isOk = true;
                                        }

                                }
                            }
                            if (!isOk && (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null))
                            {
                                ListAuto[i].Distance.Add(cr.GridList[gi]);
                            }
                        }
                    }
                    if (ListAuto[N].Distance[j].GetComponent<GridItem>().RightUp != 0)
                    {
                        int gi = ListAuto[N].Distance[j].GetComponent<GridItem>().RightUp;
                        if (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null)
                        {
                            bool isOk = false;
                            for (int k = 0; k < ListAuto.Count; k++)
                            {
                                if (i > k - 1)
                                {
                                    for (int z = 0; z < ListAuto[k].Distance.Count; z++)
                                        if (ListAuto[k].Distance[z].GetComponent<GridItem>().GridNummer == ListAuto[N].Distance[j].GetComponent<GridItem>().RightUp)
                                        {
                                            isOk = true;
                                        }

                                }
                            }
                            if (!isOk && (cr.GridList[gi].GetComponent<GridItem>().canMove == false || cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null))
                            {
                                ListAuto[i].Distance.Add(cr.GridList[gi]);
                            }
                        }
                    }
                }

                yield return new WaitForSeconds(0.001f);
                if (isCounter == false)
                {
                    // Stops once ring i, the ring i + 1 steps out, reaches MaxMove + Range; the
                    // counter pass uses CounterRange. The check runs only from i = 1, so at least
                    // two rings are built even when the limit is 1.
                    if (MaxMove + Range <= i + 1)
                    {
                        stops = true;
                    }
                }
                else
                {
                    if (CounterRange <= i + 1)
                    {
                        stops = true;
                    }
                }

            }


        }
        if (isCounter)
        {
            // Hands the counter decision to Update, which calls FindCounterRange.
            LookIfCounter = true;
        }
        yield return null;
    }

    /// <summary>
    /// Starts the strike-back check by rebuilding rings around tile counter and taking the last
    /// boat's StartNumber as the tile to find. boat and the last boat are stored so that
    /// FindCounterRange can call boat's Boat.CounterAttack with the last one.
    /// </summary>
    public void CounterAttack(int counter, int rangeAttack, GameObject boat, GameObject attacker)
    {
        for (int i = 0; i < ListAuto.Count; i++)
        {
            ListAuto[i].Distance.Clear();
        }
        start = counter;
        CounterGrid = attacker.GetComponent<Boat>().StartNumber;
        CounterRange = rangeAttack;
        CounterAttacker = boat;
        Attacker = attacker;
        StartCoroutine(DistGrids(true));
    }

    /// <summary>
    /// Looks for CounterGrid in the rings, without the boat-on-tile check GridFinder uses. If it is
    /// found within CounterRange, the stored boat's Boat.CounterAttack runs; otherwise
    /// Teams.TimerAttack is set to 0.01.
    /// </summary>
    void FindCounterRange()
    {
        isfound = false;
        int distGrid = 0;
        for (int j = 0; j < ListAuto.Count; j++)
        {
            for (int i = 0; i < ListAuto[j].Distance.Count; i++)
            {
                if (CounterGrid == ListAuto[j].Distance[i].GetComponent<GridItem>().GridNummer)
                {
                    isfound = true;
                    distGrid = j + 1;
                }
            }
        }
        if (isfound)
        {
            // Needed even though rings stop at CounterRange: with CounterRange 1 the loop still
            // builds ring index 1, so a tile two steps away gives distGrid 2, fails 1 >= 2, and no
            // strike back happens.
            if (CounterRange >= distGrid)
            {
                CounterAttacker.GetComponent<Boat>().CounterAttack(Attacker);
            }
            else
            {
                GetComponent<Pad>().GameMaster.GetComponent<Teams>().TimerAttack = 0.01f;
            }
        }
        else
        {
            GetComponent<Pad>().GameMaster.GetComponent<Teams>().TimerAttack = 0.01f;
        }
    }
}
/// <summary>
/// One ring of tiles; Serializable, so Unity shows and saves ListAuto in the Inspector.
/// </summary>
[System.Serializable]
public class ListAutoInfo
{
    /// <summary>
    /// Tiles in this ring, in the order DistGrids added them.
    /// </summary>
    public List<GameObject> Distance = new List<GameObject>();
}
