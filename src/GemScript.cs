/*
 * Drives one piece on the match board. It holds the piece's grid cell and kind, moves it into
 * place, and removes or changes it once it is matched. Grid cell (x, y) is drawn at world (x, y).
 * Each frame, Update either slides polozajUmatrici toward targetPolozajUmatrici, straight or
 * through Path waypoints and teleports, or, once lanacUspesan is set, runs a frame-counted shrink
 * and removal timed by redniBrojUlancu. State is shared through the InGameManager found in Awake
 * (its glavnaMatrica grid, counters and level type) and through its statics, above all the
 * brojLopticaKojeSeKrecu list that moving and exploding pieces join and leave. Kinds that act
 * between moves (killer bomb, rocket, chameleon, jumper) subscribe handlers to EndOfMove or
 * EndOfMoveRocket when painted by OfarbajSe. Conversion and removal code unsubscribes the handler
 * of the kind being left, and the handlers check markedForDestroy before acting.
 */
using System.Collections;
using UnityEngine;
using System;


/// <summary>
/// Expects child 0 to carry the SpriteRenderer and its Animation, which Awake caches as
/// sprtRenderer. Rocket, killer-bomb, chameleon, jumper and drop-down attachments are created under
/// that same child. So myTransform.GetChild(0).GetChild(0) in the methods below reads the piece's
/// first attachment, and destroying it removes that visual.
/// </summary>
public class GemScript : MonoBehaviour
{
    public bool cuSeKrecem = false;
    public bool soundPusten = false;
    /// <summary>
    /// When set, removing a SpecialSuper piece in Update skips _root_.DestroySuper(), so the piece
    /// disappears without its board effect. The numberOfSpecial and EnableMake bookkeeping still
    /// runs.
    /// </summary>
    public bool superRegularDestroy = false;
    /// <summary>
    /// Set when the piece is handed to Destroy or is on its way out. The end-of-move handlers, the
    /// rocket climb and the jumper's target search read it to leave such pieces alone. Most removal
    /// branches in Update skip the brojLopticaKojeSeKrecu removal once it is set.
    /// </summary>
    public bool markedForDestroy = false;
    /// <summary>
    /// Update's shrink phase runs on every frame; this flag limits the flash effect to the first of
    /// those frames.
    /// </summary>
    private bool onceDestroySpecial = false;
    /// <summary>
    /// Killer-bomb countdown; -2 means no countdown has been given yet. The OfarbajSe killer-bomb
    /// branches write the value into the label only when it differs from -2. ActivateBomb sets it,
    /// KrajPoteza lowers it by one per move and starts EndGame at 0, and ContinueBombGame raises it
    /// by 5.
    /// </summary>
    [HideInInspector]
    private int bombValue = -2;

    /// <summary>
    /// Frames per chain step in Update's removal branch. A piece with redniBrojUlancu n starts
    /// shrinking when brojacPredEksploziju exceeds n * 3 and is removed when it exceeds n * 3 + 10.
    /// For n = 2 that means shrinking from count 7 and removal at count 17, so pieces further along
    /// a chain go later.
    /// </summary>
    public int brzinaNestajanjaSledeceg = 3;
    /// <summary>
    /// Update's movement and removal logic runs only while this is true. The OfarbajSe overloads
    /// take it from Gem.CanDrop(), and BreakStone sets it so a broken stone reaches the removal
    /// branch.
    /// </summary>
    public bool canDrop = true;
    public bool movable = true;
    private InGameManager _root_;
    /// <summary>
    /// True while the piece slides toward a cell, and also during chain removal together with
    /// lanacUspesan. ClimbUp polls the piece above on this flag and waits until it clears before
    /// swapping.
    /// </summary>
    public bool krecemSe = false;
    /// <summary>
    /// Detonations left for a Bomb piece; switchToBomb sets it to 1. The first removal pass
    /// detonates while keeping the piece and drops the value to 0. When the piece lands again with
    /// 0, it goes through WaitToBomb to a second and final detonation.
    /// </summary>
    public int bombCounter = 0;
    /// <summary>
    /// Speed in cells per second: Update adds brzinaKretanja * deltaTime * smerKretanja to
    /// polozajUmatrici each frame. ClimbUp sets it to brzinaRokade for swaps, and SetTeleport sets
    /// brzinaPada after a teleport.
    /// </summary>
    public float brzinaKretanja = 0f;
    /// <summary>
    /// Waypoints in grid coordinates for Update's path mode; null or empty selects straight mode
    /// toward targetPolozajUmatrici. A waypoint with a negative coordinate marks a teleport: Update
    /// flips its signs, so (-3,-7) stands for cell (3,7). A coordinate of 0 cannot carry the mark,
    /// since -0 is not below zero.
    /// </summary>
    public Vector2[] Path = null;
    /// <summary>
    /// Index of the waypoint currently aimed at; reset to 0 on arrival.
    /// </summary>
    public int currentPointOnPath = 0;
    public SpriteRenderer sprtRenderer;
    public Shader depthShader;
    public bool dontNotifyNeighbours = false;
    /// <summary>
    /// Direction of travel per axis. The code here sets its components to -1, 0 or 1, and
    /// MoveToAnother clamps into that range. The arrival tests in Update multiply positions by it.
    /// </summary>
    public Vector2 smerKretanja;
    public bool dontDestroyThisTurn = false;
    /// <summary>
    /// Current cell, fractional while moving; Update places the transform at the same x and y.
    /// targetPolozajUmatrici is the cell the piece stops in, and the one path mode writes it into
    /// in glavnaMatrica on arrival.
    /// </summary>
    public Vector2 polozajUmatrici;
    public Vector2 targetPolozajUmatrici;
    /// <summary>
    /// Colour and kind of the piece. Most branches in this class key off tipLoptice.GemType, and
    /// sprite lookups use (int)GemColor.
    /// </summary>
    public Gem tipLoptice;
    /// <summary>
    /// Claim mark used by the jumper. FindTargetGem sets it on the piece it picks, so another
    /// jumper searching at the same time passes over it. JumpOnNextOne clears it after landing.
    /// </summary>
    public bool vecProverena = false;
    /// <summary>
    /// Position in a destroyed chain; Update multiplies it by brzinaNestajanjaSledeceg to stagger
    /// removal. The removal branches set -1, with lanacUspesan false, on a piece that stays on the
    /// board after a first bomb blast or a thaw.
    /// </summary>
    public int redniBrojUlancu = 0;
    /// <summary>
    /// When true together with krecemSe, Update runs the frame-counted shrink and removal instead
    /// of movement.
    /// </summary>
    public bool lanacUspesan = false;
    /// <summary>
    /// Counts frames spent in the removal branch of Update.
    /// </summary>
    public int brojacPredEksploziju = 0;
    public bool otkazanoPomeranje = false;
    public int pointValue = 0;
    /// <summary>
    /// Selects which flash plays when the piece starts shrinking: bljesakCrnaUbija when set,
    /// bljesak otherwise.
    /// </summary>
    public bool ubijaCrna = false;
    private Transform myTransform;
    /// <summary>
    /// KrajPoteza raises this by one per end-of-move event when the piece's kind passes
    /// IsSpecialMinor or IsSpecial. FindTargetGem's first scan only considers specials whose value
    /// is above 1.
    /// </summary>
    public int safeZoneForSpecial = 0;
    /// <summary>
    /// Killer-bomb attachment created by OfarbajSe; its child TextMesh shows bombValue.
    /// ActivateBomb and KrajPoteza write through it, so the piece has to be painted as a killer
    /// bomb before either runs.
    /// </summary>
    private GameObject bombChild;
    /// <summary>
    /// A pending stun for a jumper. The next JumpOnNext consumes it, sets jumperStun and skips the
    /// hop. The call after that clears jumperStun and the animator's Stunned flag.
    /// </summary>
    public bool imobializeStune = false;
    public bool jumperStun = false;
    /// <summary>
    /// Set by switchToBomb(2), switchToSpecialHorizontal(2), switchToSpecialVertical(2) and
    /// switchToSpecial3, the paths OfarbajSe uses for pieces painted directly as specials.
    /// </summary>
    [HideInInspector]
    public bool dontShuffle =false;
    /// <summary>
    /// True from SpustiInPlace until SpustiSe reaches the cell.
    /// </summary>
    public bool spustam = false;

    /// <summary>
    /// Static drag state shared by all pieces, so one gesture is tracked at a time. clickStarted is
    /// set on press, and currentClick holds the pressed cell, with (-1,-1) meaning no cell.
    /// </summary>
    static public bool clickStarted = false;
    static public Vector2 currentClick = Vector2.one * -1;
    /// <summary>
    /// While set, every piece's Update clears dontDestroyThisTurn on each frame. This ends the
    /// one-move protection that the conversion methods grant.
    /// </summary>
    static public bool moveEnd = false;

    /// <summary>
    /// Off-board point that the shuffle coroutines move pieces toward.
    /// </summary>
    private Vector3 pozitionOutside = new Vector3(4f, -1.65f, 0f);
    /// <summary>
    /// Frame counter for the end-of-game cleanup at the bottom of Update.
    /// </summary>
    private int waiter = 0;
    /// <summary>
    /// These three flags are set when their behaviour is attached, and jumpThisTurn also by
    /// NowhereToJump. The next end-of-move event then only clears the flag, so the piece skips one
    /// event.
    /// </summary>
    private bool chameleonThisTurn = false;
    private bool rocketthisturn = false;
    private bool jumpThisTurn = false;
    private int cccc = 0;

    // Use this for initialization

    void Awake()
    {
        myTransform = transform;
        // Plain pieces score 10. The activation and conversion methods overwrite pointValue for
        // their kinds with 50, 100 or 200.
        pointValue = 10;
        Path = null;
        // GameObject.Find needs an active object named _Root_ carrying an InGameManager; without
        // one this line throws. Every _root_ access in the class depends on it.
        _root_ = GameObject.Find("_Root_").GetComponent<InGameManager>();
        // Child 0 carries the visible sprite, and the attachments are later parented under this
        // same child.
        sprtRenderer = myTransform.GetChild(0).GetComponent<SpriteRenderer>();
    }
    /// <summary>
    /// Turns a painted killer bomb into a live countdown of x moves, and does nothing once the game
    /// has ended. Call it once per bomb: each call adds another KrajPoteza subscription to the
    /// static EndOfMove event and raises bombOnScreen again.
    /// </summary>
    public void ActivateBomb(int x)
    {
        if (InGameManager.endOfGame)
        {
            return;
        }
        pointValue = 100;
        _root_.bombOnScreen++;
        bombValue = x;

        // Reads child 0's first child, which exists only when an attachment such as the
        // killer-bomb prefab was created by OfarbajSe.
        if (myTransform.GetChild(0).GetChild(0) != null)
        {
            bombChild.GetComponentInChildren<TextMesh>().text = bombValue.ToString();
        }
        InGameManager.EndOfMove += KrajPoteza;
    }

    /// <summary>
    /// Same steps as ActivateBomb but without the end-of-game check, so this one also arms a bomb
    /// after endOfGame is set.
    /// </summary>
    public void ActivateBombNov(int x)
    {
        pointValue = 100;
        _root_.bombOnScreen++;
        bombValue = x;

        if (myTransform.GetChild(0).GetChild(0) != null)
        {
            bombChild.GetComponentInChildren<TextMesh>().text = bombValue.ToString();
        }
        InGameManager.EndOfMove += KrajPoteza;
    }
    /// <summary>
    /// Chameleons score 50 and recolour on EndOfMoveRocket. Setting the flag makes
    /// KrajPotezaChameleon ignore the first event after activation.
    /// </summary>
    public void ActivateChameleon()
    {
        pointValue = 50;
        InGameManager.EndOfMoveRocket += KrajPotezaChameleon;
        chameleonThisTurn= true;
    }
    /// <summary>
    /// Rockets score 200, count in rocketOnScreen, and climb through KrajPotezaRocket on each
    /// EndOfMoveRocket event after the first.
    /// </summary>
    public void ActivateRocket()
    {
        pointValue = 200;
        _root_.rocketOnScreen++;
        rocketthisturn = true;
        InGameManager.EndOfMoveRocket += KrajPotezaRocket;
    }
    /// <summary>
    /// The first event after activation, or after SwitchToRocket, only clears rocketthisturn. Later
    /// events start ClimbUp one row at a time unless the piece is marked for removal. The string
    /// form of StartCoroutine passes 1 as the coroutine's argument.
    /// </summary>
    void KrajPotezaRocket(object sender, EventArgs d)
    {
        if (rocketthisturn)
        {
            rocketthisturn = false;
            return;
        }
        if (markedForDestroy == false)
        {
            StartCoroutine("ClimbUp", 1);
        }
    }
    /// <summary>
    /// A piece that is no longer of the Chameleon kind drops its subscription here. Otherwise each
    /// later event starts ChangeColor, unless the piece is being removed.
    /// </summary>
    void KrajPotezaChameleon(object sender, EventArgs d)
    {
        if (chameleonThisTurn)
        {
            chameleonThisTurn = false;
            return;
        }
        if (tipLoptice.gemType != GemTypeEnum.Chameleon)
        {
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
            return;
        }
        if (markedForDestroy == false)
        {
            StartCoroutine("ChangeColor");
        }
    }

    /// <summary>
    /// Picks a new random colour that does not form a line. After one waiting frame, it draws
    /// colours until fewer than two of the up to eight pieces within two cells along its row and
    /// column share it. Example: if the piece to its left and the piece two to its right both have
    /// colour 3, drawing 3 counts 2 and another colour is drawn.
    /// </summary>
    IEnumerator ChangeColor()
    {
        yield return null;
        // Random.Range with int arguments excludes the upper bound, so colours run from 0 to
        // brojRazlBoja - 1. This first draw is replaced inside the loop.
        int boja = UnityEngine.Random.Range(0, _root_.brojRazlBoja);
        int nadjeno;
        do
        {
            nadjeno = 0;
            boja = UnityEngine.Random.Range(0, _root_.brojRazlBoja);
            // Each neighbour test checks the board bounds and a null cell first, since
            // glavnaMatrica holds null for empty cells. A piece two away counts even when the
            // adjacent one has another colour.
            if (polozajUmatrici.x - 1 >= 0)
            {
                if (_root_.glavnaMatrica[(int)polozajUmatrici.x - 1, (int)polozajUmatrici.y] != null && (int)_root_.glavnaMatrica[(int)polozajUmatrici.x - 1, (int)polozajUmatrici.y].tipLoptice.GemColor == boja)
                {
                    nadjeno++;
                }
                if (polozajUmatrici.x - 2 >= 0 && _root_.glavnaMatrica[(int)polozajUmatrici.x - 2, (int)polozajUmatrici.y] != null && (int)_root_.glavnaMatrica[(int)polozajUmatrici.x - 2, (int)polozajUmatrici.y].tipLoptice.GemColor == boja)
                {
                    nadjeno++;
                }
            }
            if (polozajUmatrici.x + 1 < _root_.brojKolona)
            {
                if (_root_.glavnaMatrica[(int)polozajUmatrici.x + 1, (int)polozajUmatrici.y] != null && (int)_root_.glavnaMatrica[(int)polozajUmatrici.x + 1, (int)polozajUmatrici.y].tipLoptice.GemColor == boja)
                {
                    nadjeno++;
                }
                if (polozajUmatrici.x + 2 < _root_.brojKolona && _root_.glavnaMatrica[(int)polozajUmatrici.x + 2, (int)polozajUmatrici.y] != null && (int)_root_.glavnaMatrica[(int)polozajUmatrici.x + 2, (int)polozajUmatrici.y].tipLoptice.GemColor == boja)
                {
                    nadjeno++;
                }
            }
            if (polozajUmatrici.y - 1 >= 0)
            {
                if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y - 1] != null && (int)_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y - 1].tipLoptice.GemColor == boja)
                {
                    nadjeno++;
                }
                if (polozajUmatrici.y - 2 >= 0 && _root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y - 2] != null && (int)_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y - 2].tipLoptice.GemColor == boja)
                {
                    nadjeno++;
                }
            }
            if (polozajUmatrici.y + 1 < _root_.brojVrsta)
            {
                if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + 1] != null && (int)_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + 1].tipLoptice.GemColor == boja)
                {
                    nadjeno++;
                }
                if (polozajUmatrici.y + 2 < _root_.brojVrsta && _root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + 2] != null && (int)_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + 2].tipLoptice.GemColor == boja)
                {
                    nadjeno++;
                }
            }
        } while (nadjeno >= 2);
        // Layer 1 lets the recolour clip play over clips on layer 0. Sprites[boja] is the same
        // entry UnFreeze uses for a plain piece of that colour.
        sprtRenderer.GetComponent<Animation>()["chameleoneColor"].layer = 1;
        sprtRenderer.GetComponent<Animation>().Play("chameleoneColor");
        sprtRenderer.sprite = _root_.Sprites[boja];
        // The current kind is passed back to SetValue with the new colour, so later chain checks
        // see the new colour on the same kind.
        tipLoptice.SetValue(boja, tipLoptice.gemType);
    }
    /// <summary>
    /// Starts AnimateOneUp, which lifts the piece one row and updates glavnaMatrica, or removes it
    /// when it would leave the top.
    /// </summary>
    public void MoveFieldUp()
    {
        StartCoroutine("AnimateOneUp");
    }
    /// <summary>
    /// After one frame, moves up at 10 world units per second until y reaches polozajUmatrici.y +
    /// 1, then snaps there to drop any overshoot.
    /// </summary>
    IEnumerator AnimateOneUp()
    {
        yield return null;
        while (transform.position.y < polozajUmatrici.y + 1)
        {
            transform.Translate(0, UnityEngine.Time.deltaTime * 10, 0);
            yield return null;
        }
        transform.position = new Vector3(polozajUmatrici.x, polozajUmatrici.y + 1, transform.position.z);
        // Inside the grid, the piece re-registers one row up. The old cell is cleared only when
        // the piece was above row 0. The cell cleared is the one targetPolozajUmatrici names
        // before it is raised, so it has to match the current cell.
        if (polozajUmatrici.y + 1 < _root_.brojVrsta)
        {
            if (polozajUmatrici.y > 0)
            {
                _root_.glavnaMatrica[(int)targetPolozajUmatrici.x, (int)targetPolozajUmatrici.y] = null;
            }
            polozajUmatrici = new Vector2(polozajUmatrici.x, polozajUmatrici.y + 1);
            targetPolozajUmatrici = new Vector2(targetPolozajUmatrici.x, targetPolozajUmatrici.y + 1);
            _root_.glavnaMatrica[(int)targetPolozajUmatrici.x, (int)targetPolozajUmatrici.y] = this;
        }
        else
        {
            // A piece pushed off the top. A SpecialSuper undoes the numberOfSpecial increment and
            // DisableMake made when it was created; then the cell is cleared and the object
            // destroyed.
            if (tipLoptice.GemType == GemTypeEnum.SpecialSuper)
            {
                _root_.numberOfSpecial--;
                _root_.EnableMake();
            }
            _root_.glavnaMatrica[(int)targetPolozajUmatrici.x, (int)targetPolozajUmatrici.y] = null;
            markedForDestroy = true;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Moves a rocket up v rows by swapping with the piece above, or with the exit cell of a
    /// teleporter on its own cell. When there is no room, it ends the level through EndGameRocket.
    /// The swap only gives both pieces a one-point Path to each other's cell; Update then moves
    /// them.
    /// </summary>
    IEnumerator ClimbUp(int v)
    {
        bool endThis = false;
        // Teleporters are keyed by "x:y" strings; with whole-number floats, cell (3,5) gives
        // "3:5". No room means row y + v is past the top and the current cell has no teleporter.
        if (_root_.teleporteri != null)
        {
            if (polozajUmatrici.y+v >= _root_.brojVrsta && !_root_.teleporteri.ContainsKey(polozajUmatrici.x + ":" + polozajUmatrici.y))
            {
                endThis = true;
                StartCoroutine("EndGameRocket");
            }
        }
        else if (polozajUmatrici.y+v >= _root_.brojVrsta)
        {
            endThis = true;
            StartCoroutine("EndGameRocket");
        }


        if (endThis == false)
        {
            // dontTP stays true unless a teleporter on the current cell takes over. It is tested
            // first in the direct-swap condition below. So a rocket in the top row with a
            // teleporter never reads row y + v, which lies outside glavnaMatrica.
            bool dontTP = true;
            if (_root_.teleporteri != null)
            {
                // Shakes when the rocket is within three rows of the top. With brojVrsta 9, a
                // rocket at row 6 gives 6 + 3 >= 9 and shakes, while one at row 5 does not. A
                // teleporter on the cell above suppresses the warning.
                if (polozajUmatrici.y + 3 >= _root_.brojVrsta && !_root_.teleporteri.ContainsKey(polozajUmatrici.x + ":" + (polozajUmatrici.y + 1)))
                {
                    myTransform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("raketa se trese");
                }
            }
            else
            {
                if (polozajUmatrici.y + 3 >= _root_.brojVrsta)
                {
                    myTransform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("raketa se trese");
                }
            }

            // Through a teleporter, the swap partner is the exit cell (x1, y1). The nested checks
            // decide by the partner's kind: Dead or DeadMoveThrough ends the level, and Contagious
            // infects the rocket. Another rocket or a stone blocks the climb for this move.
            // Anything else is swapped; a partner that is marked for removal leaves the rocket in
            // place.
            if (_root_.teleporteri != null && _root_.teleporteri.ContainsKey(polozajUmatrici.x + ":" + polozajUmatrici.y))
            {
                dontTP = false;
                if (_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1] != null && _root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1].markedForDestroy == false)
                {
                    if (_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1].tipLoptice.gemType != GemTypeEnum.Dead)
                    {
                        if (_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1].tipLoptice.gemType != GemTypeEnum.Contagious)
                        {
                            if (_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1].tipLoptice.gemType != GemTypeEnum.DeadMoveThrough)
                            {
                                if (_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1].tipLoptice.gemType != GemTypeEnum.Rocket)
                                {
                                    if (!_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1].tipLoptice.IsStone())
                                    {
                                        // The partner may still be falling, so this loop polls
                                        // every two frames until it settles. If it has turned into
                                        // a stone in the meantime, that piece is passed to Destroy
                                        // and a chain check is requested instead of a swap.
                                        while (_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1].krecemSe)
                                        {
                                            yield return null;
                                            yield return null;
                                        }
                                        if (_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1].tipLoptice.IsStone())
                                        {
                                            Destroy(_root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1]);
                                            _root_.proveriLance = true;
                                            yield break;
                                        }
                                        // Swap setup: the rocket heads up and the partner down,
                                        // each with a one-point Path at the other's cell and the
                                        // swap speed. Both join the static list of moving pieces,
                                        // which Update removes them from on arrival. proveriLance
                                        // asks the manager for a chain check.
                                        Vector2 kojiSmer = new Vector2(0, -1);
                                        GemScript tempSelekcija2 = _root_.glavnaMatrica[_root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].x1, _root_.teleporteri[(int)polozajUmatrici.x + ":" + (int)polozajUmatrici.y].y1];
                                        tempSelekcija2.brzinaKretanja = InGameManager.brzinaRokade;
                                        this.brzinaKretanja = InGameManager.brzinaRokade;
                                        Path = new Vector2[1];
                                        Path[0] = new Vector2(tempSelekcija2.polozajUmatrici.x, tempSelekcija2.polozajUmatrici.y);
                                        krecemSe = true;
                                        tempSelekcija2.krecemSe = true;
                                        tempSelekcija2.Path = new Vector2[1];
                                        tempSelekcija2.Path[0] = new Vector2(polozajUmatrici.x, polozajUmatrici.y);
                                        targetPolozajUmatrici = tempSelekcija2.polozajUmatrici;
                                        tempSelekcija2.targetPolozajUmatrici = polozajUmatrici;
                                        smerKretanja = -kojiSmer;
                                        tempSelekcija2.smerKretanja = kojiSmer;
                                        InGameManager.brojLopticaKojeSeKrecu.Add(this);
                                        InGameManager.brojLopticaKojeSeKrecu.Add(tempSelekcija2);
                                        _root_.proveriLance = true;
                                    }
                                }
                            }
                            else
                            {
                                StartCoroutine("EndGameRocket");
                            }
                        }
                        else
                        {
                            switchToContagiuos();
                        }
                    }
                    else
                    {
                        StartCoroutine("EndGameRocket");
                    }
                }
            }
            // Direct climb, deciding as in the teleporter case, except that a Jumper above also
            // blocks the climb. An empty cell above leaves the rocket where it is for this move.
            if (dontTP && _root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v] != null && _root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].markedForDestroy == false)
            {
                if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].tipLoptice.gemType != GemTypeEnum.Dead)
                {
                    if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].tipLoptice.gemType != GemTypeEnum.Contagious)
                    {
                        if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].tipLoptice.gemType != GemTypeEnum.DeadMoveThrough)
                        {
                            if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].tipLoptice.gemType != GemTypeEnum.Rocket)
                            {
                                if (!_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].tipLoptice.IsStone())
                                {
                                    if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].tipLoptice.gemType != GemTypeEnum.Jumper)
                                    {
                                        // Waits for the piece above to stop moving. If it became a
                                        // stone meanwhile, it is passed to Destroy instead of
                                        // being swapped.
                                        while (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].krecemSe)
                                        {
                                            yield return null;
                                            yield return null;
                                        }
                                        if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v].tipLoptice.IsStone())
                                        {
                                            Destroy(_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v]);
                                            _root_.proveriLance = true;
                                            yield break;
                                        }
                                        // kojiSmer is the partner's downward direction, and the
                                        // rocket takes the opposite, (0, 1).
                                        Vector2 kojiSmer = new Vector2(0, -1);
                                        GemScript tempSelekcija2 = _root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y + v];
                                        tempSelekcija2.brzinaKretanja = InGameManager.brzinaRokade;
                                        this.brzinaKretanja = InGameManager.brzinaRokade;
                                        Path = new Vector2[1];
                                        Path[0] = new Vector2(tempSelekcija2.polozajUmatrici.x, tempSelekcija2.polozajUmatrici.y);
                                        krecemSe = true;
                                        tempSelekcija2.krecemSe = true;
                                        tempSelekcija2.Path = new Vector2[1];
                                        tempSelekcija2.Path[0] = new Vector2(polozajUmatrici.x, polozajUmatrici.y);
                                        targetPolozajUmatrici = tempSelekcija2.polozajUmatrici;
                                        tempSelekcija2.targetPolozajUmatrici = polozajUmatrici;
                                        smerKretanja = -kojiSmer;
                                        tempSelekcija2.smerKretanja = kojiSmer;
                                        InGameManager.brojLopticaKojeSeKrecu.Add(this);
                                        InGameManager.brojLopticaKojeSeKrecu.Add(tempSelekcija2);
                                        _root_.proveriLance = true;
                                    }
                                }
                            }
                            else
                            {
                                StartCoroutine("EndGameRocket");
                            }
                        }
                        else
                        {
                            switchToContagiuos();
                        }
                    }
                    else
                    {
                        StartCoroutine("EndGameRocket");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Converts a live piece into a rocket. The rocket visual replaces the base sprite; it is
    /// created under child 0 at z 16 and given Sprites[colour + 30], so colour 3 reads entry 33.
    /// Setting rocketthisturn makes the next event skip the climb.
    /// </summary>
    public void SwitchToRocket()
    {
        rocketthisturn = true;
        tipLoptice.gemType = GemTypeEnum.Rocket;
        pointValue = 200;
        _root_.rocketOnScreen++;
        sprtRenderer.enabled = false;
        ((GameObject)Instantiate(_root_.rocketPrefab, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
        myTransform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = _root_.Sprites[(int)tipLoptice.GemColor + 30];
        myTransform.GetChild(0).GetChild(0).localScale = Vector3.one * 1f;
        InGameManager.EndOfMoveRocket += KrajPotezaRocket;
    }
    /// <summary>
    /// Countdown step for a killer bomb on every EndOfMove event. With ActivateBomb(3), the label
    /// reads 2, 1, then 0 over the next three moves, and the third move starts EndGame. A piece
    /// being removed does not count down.
    /// </summary>
    void KrajPoteza(object sender, EventArgs d)
    {
        if (markedForDestroy == false)
        {
            bombValue--;
            bombChild.GetComponentInChildren<TextMesh>().text = bombValue.ToString();
            if (bombValue == 0)
            {
                StartCoroutine("EndGame");
            }
            // Pieces of a special kind also advance safeZoneForSpecial here, which FindTargetGem
            // reads.
            if (tipLoptice.IsSpecialMinor() || tipLoptice.IsSpecial())
            {
                Debug.Log("ihaihaihaiha");
                safeZoneForSpecial++;
            }
        }
    }

    /// <summary>
    /// Grants extra moves when fewer than 5 are left, so 3 becomes 8 and 0 becomes 5; 5 or more is
    /// left alone. At 0 or below, the EndGame coroutine that KrajPoteza started by name is stopped
    /// first. Stopping by name works only because it was started by name.
    /// </summary>
    public void ContinueBombGame()
    {
        if (bombValue < 5)
        {
            if (bombValue <= 0)
            {
                StopCoroutine("EndGame");
            }
            bombValue += 5;
            myTransform.GetChild(0).GetChild(0).GetComponentInChildren<TextMesh>().text = bombValue.ToString();
        }
    }

    /// <summary>
    /// Sets a jumper's colour from the level's goal lists after 0.2 s. OfarbajSe sets Black right
    /// after starting this, so the colour set here is the one that stays. tip is a number string
    /// and the index is tip - 4, so "6" reads entry 2. On balance levels, indexes past collectCandy
    /// continue into collectCandy2: with collectCandy.Length 2, "6" reads collectCandy2[0].
    /// </summary>
    IEnumerator SetJumperColor(string tip)
    {
        yield return new WaitForSeconds(0.2f);
        if (_root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns))
        {
            tipLoptice.gemColor = _root_.collectCandy[((int.Parse(tip) - 4))].boja;
        }
        else if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns))
        {
            int val = ((int.Parse(tip) - 4));
            if(_root_.collectCandy.Length > val)
            {
            tipLoptice.gemColor = _root_.collectCandy[((int.Parse(tip) - 4))].boja;
            }
            else
            {
            tipLoptice.gemColor = _root_.collectCandy2[((int.Parse(tip) - 4))-_root_.collectCandy.Length].boja;
            }
        }
        Transform jumperColor = myTransform.GetChild(0).FindChild("MALECKI HOLDER ELEMENT 2(Clone)").GetChild(0);
    }
    /// <summary>
    /// EndOfMoveRocket handler of a jumper. It raises _root_.jumping, and each early return lowers
    /// it again and sends CheckLopticeKojeSeKrecu to the manager. A piece that is no longer a
    /// jumper returns before touching the counter and keeps its subscription.
    /// </summary>
    public void JumpOnNext(object sender, EventArgs d)
    {
        if (tipLoptice.gemType != GemTypeEnum.Jumper)
        {
            return;
        }
        _root_.jumping++;
        Debug.Log("AAAAAAAAA");
        // A pending stun costs this move and becomes jumperStun, which the next call clears along
        // with the animator's Stunned flag.
        if (imobializeStune)
        {
            Debug.Log("stun");
            imobializeStune = false;
            jumperStun = true;
            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
            _root_.jumping--;
            _root_.gameObject.SendMessage("CheckLopticeKojeSeKrecu");
            return;
        }
        if (jumperStun)
        {
            sprtRenderer.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("Stunned", false);
        }
        jumperStun = false;
        // Set when the jumper was just placed or has just failed to find a target; this event only
        // clears it.
        if (jumpThisTurn)
        {
            Debug.Log("vvvv");
            jumpThisTurn = false;
            _root_.jumping--;
            _root_.gameObject.SendMessage("CheckLopticeKojeSeKrecu");
            return;
        }
        if (markedForDestroy)
        {
            Debug.Log("ooo");
            _root_.jumping--;
            _root_.gameObject.SendMessage("CheckLopticeKojeSeKrecu");
            return;
        }
        Debug.Log("EEEEE");
        // Blocks player moves and joins the moving list. JumpOnNextOne or NowhereToJump releases
        // both.
        InGameManager.potezDozvoljen = false;
        InGameManager.brojLopticaKojeSeKrecu.Add(this);
        StartCoroutine("FindTargetGem");
    }

    /// <summary>
    /// Chooses where a jumper hops and starts the hop, or restores the jumper when nothing fits. It
    /// first unsubscribes and turns itself into a Stone with the stone sprite OfarbajSe(int, int)
    /// uses, so the cell it leaves is blocked. Each scan starts at a random cell and visits every
    /// cell once, wrapping through the rows and then the columns. From (2,1) on a 3×2 board, the
    /// order is (2,1), (2,0), (0,1), (0,0), (1,1), (1,0).
    /// </summary>
    IEnumerator FindTargetGem()
    {
        int brojKolona = _root_.brojKolona;
        int brojVrsta = _root_.brojVrsta;
        int randX = UnityEngine.Random.Range(0, brojKolona);
        int randY = UnityEngine.Random.Range(0, brojVrsta);
        bool found = false;
        GemScript gemToJumpOn = null;
        InGameManager.EndOfMoveRocket -= JumpOnNext;
        tipLoptice.gemType = GemTypeEnum.Stone;
        sprtRenderer.GetComponent<Animation>().Stop();
        sprtRenderer.enabled = true;
        jumpThisTurn = true;
        sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 7];

        // First scan: special pieces whose safeZoneForSpecial has passed 1. Random.Range(0, 100) >
        // 10 holds for 89 of the 100 values, so a found special is taken with that chance. Either
        // way the scan stops at the first such special, and a failed roll leaves gemToJumpOn null
        // for the next scan.
        for (int i = 0; i < brojKolona; i++)
        {
            for (int j = 0; j < brojVrsta; j++)
            {
                if (_root_.glavnaMatrica[randX, randY] != null && _root_.glavnaMatrica[randX, randY].markedForDestroy == false && _root_.glavnaMatrica[randX, randY].vecProverena == false)
                {
                    if(_root_.glavnaMatrica[randX, randY].tipLoptice.IsSpecialMinor()||_root_.glavnaMatrica[randX, randY].tipLoptice.IsSpecial())
                    {
                        if(_root_.glavnaMatrica[randX, randY].safeZoneForSpecial>1)
                        {
                            if (UnityEngine.Random.Range(0,100)>10)
                            {
                        found = true;
                        gemToJumpOn = _root_.glavnaMatrica[randX, randY];
                        gemToJumpOn.vecProverena = true;
                            }
                            found = true;
                        break;
                        }
                    }
                }
                ++randY;
                randY %= brojVrsta;
            }
            if (found)
            {
                break;
            }
            ++randX;
            randX %= brojKolona;
        }
        // The later scans continue from the cell where the previous one stopped, because randX and
        // randY keep their values.
        found = false;
        // Second scan: unclaimed pieces of kind 0 in the jumper's colour, or in any colour for a
        // black jumper. It yields one frame after each column, spreading the search over several
        // frames.
        if (gemToJumpOn == null)
        {
            for (int i = 0; i < brojKolona; i++)
            {
                for (int j = 0; j < brojVrsta; j++)
                {
                    if (_root_.glavnaMatrica[randX, randY] != null && _root_.glavnaMatrica[randX, randY].markedForDestroy == false && _root_.glavnaMatrica[randX, randY].vecProverena == false && (int)_root_.glavnaMatrica[randX, randY].tipLoptice.gemType == 0)
                    {
                        if (tipLoptice.gemColor != GemColorEnum.Black)
                        {
                            if (tipLoptice.gemColor == _root_.glavnaMatrica[randX, randY].tipLoptice.gemColor)
                            {
                                found = true;
                                gemToJumpOn = _root_.glavnaMatrica[randX, randY];
                                gemToJumpOn.vecProverena = true;
                                break;
                            }
                        }
                        else
                        {
                            found = true;
                            gemToJumpOn = _root_.glavnaMatrica[randX, randY];
                            gemToJumpOn.vecProverena = true;
                            break;
                        }
                    }
                    ++randY;
                    randY %= brojVrsta;
                }
                yield return null;
                if (found)
                {
                    break;
                }
                ++randX;
                randX %= brojKolona;
            }
        }
        yield return null;
        // A target marked for removal during the waiting frame is dropped, and the jumper is
        // restored instead.
        if (gemToJumpOn != null)
        {
            if (gemToJumpOn.markedForDestroy == false)
            {
                StartCoroutine(JumpOnNextOne(gemToJumpOn));
            }
            else
            {
                jumpThisTurn = false;
                _root_.jumping--;
                NowhereToJump();
            }
        }
        else if (tipLoptice.gemColor != GemColorEnum.Black)
        {
            for (int i = 0; i < brojKolona; i++)
            {
                for (int j = 0; j < brojVrsta; j++)
                {
                    if (_root_.glavnaMatrica[randX, randY] != null && _root_.glavnaMatrica[randX, randY].markedForDestroy == false && _root_.glavnaMatrica[randX, randY].vecProverena == false && (int)_root_.glavnaMatrica[randX, randY].tipLoptice.gemType == 0)
                    {
                        found = true;
                        gemToJumpOn = _root_.glavnaMatrica[randX, randY];
                        gemToJumpOn.vecProverena = true;
                        break;
                    }
                    ++randY;
                    randY %= brojVrsta;
                }
                yield return null;
                if (found)
                {
                    break;
                }
                ++randX;
                randX %= brojKolona;
            }
            if (gemToJumpOn != null)
            {
                if (gemToJumpOn.markedForDestroy == false)
                {
                    StartCoroutine(JumpOnNextOne(gemToJumpOn));
                }
                else
                {
                    jumpThisTurn = false;
                    _root_.jumping--;
                    NowhereToJump();
                }
            }
            else
            {
                jumpThisTurn = false;
                _root_.jumping--;
                NowhereToJump();
            }
        }
        else
        {
            _root_.jumping--;
            jumpThisTurn = false;
            // A black jumper with no target is restored in place through NowhereToJump, so it
            // tries again on a later move.
            NowhereToJump();
        }
    }
    /// <summary>
    /// Undoes FindTargetGem's stone conversion: it re-subscribes, becomes a jumper with a hidden
    /// base sprite, and releases the moving list and the input lock. Setting jumpThisTurn makes it
    /// sit out the next end-of-move event.
    /// </summary>
    private void NowhereToJump()
    {
        InGameManager.EndOfMoveRocket += JumpOnNext;
        tipLoptice.gemType = GemTypeEnum.Jumper;
        sprtRenderer.GetComponent<Animation>().Play();
        sprtRenderer.enabled = false;
        jumpThisTurn = true;
        InGameManager.brojLopticaKojeSeKrecu.Remove(this);
        InGameManager.potezDozvoljen = true;
        _root_.gameObject.SendMessage("CheckLopticeKojeSeKrecu");
    }

    /// <summary>
    /// Animates the hop and hands the jumper role to targetGem. The jumper visual is detached so it
    /// can fly on its own. The old piece snaps to its cell with its sprite turned by (x + y) * 90
    /// degrees, so cell (1,2) gives 270.
    /// </summary>
    IEnumerator JumpOnNextOne(GemScript targetGem)
    {
        yield return null;
        Transform jumper = myTransform.GetChild(0).FindChild("MALECKI HOLDER ELEMENT 2(Clone)");
        jumper.parent = null;
        jumper.rotation = Quaternion.identity;
        myTransform.localPosition = new Vector3(targetPolozajUmatrici.x,targetPolozajUmatrici.y,myTransform.localPosition.z);
        sprtRenderer.transform.rotation = Quaternion.identity;
        sprtRenderer.transform.Rotate(0, 0, (targetPolozajUmatrici.x + targetPolozajUmatrici.y) * 90);
        yield return null;
        Vector3 startPoz = jumper.position;
        Vector3 trgt = new Vector3(targetGem.transform.position.x, targetGem.transform.position.y, startPoz.z);
        // speed acts as the flight time: timer grows by deltaTime / speed from 0.01 to 1, so a
        // distance of 4 gives speed 0.6 and a hop of about 0.6 s. The arc height is sin(pi *
        // timer) * extraValue. extraValue grows with timer from yMax, or stays at 1 when the
        // target is lower than the start.
        float distanceX = Mathf.Abs(startPoz.x - targetGem.transform.position.x);
        float distanceY = Mathf.Abs(startPoz.x - targetGem.transform.position.x);
        float yMax = 1f * (distanceX * 0.5f) * (distanceY * 0.3f);
        float timer = 0.01f;
        float speed = 0.3f*(Vector3.Distance(startPoz, trgt)/2);

        while (timer <= 1.0f)
        {
            float extraValue = timer * yMax;
            if (startPoz.y > trgt.y)
            {
                extraValue = 1;
            }
            float height = Mathf.Sin(Mathf.PI * timer) * extraValue;

            jumper.position = Vector3.Lerp(startPoz, trgt, timer) + Vector3.up * height;
            timer += UnityEngine.Time.deltaTime / speed;
            yield return null;
        }

        // After two more frames, the visual ends under the target's child 0; the second assignment
        // is the one that stays. The target takes the jumper's colour and kind, and this piece is
        // left as a black stone.
        yield return null;
        yield return null;
        jumper.parent = (targetGem.transform);
        jumper.parent = targetGem.myTransform.GetChild(0);
        targetGem.tipLoptice.GemColor = this.tipLoptice.gemColor;
        this.tipLoptice.gemColor =  GemColorEnum.Black;
        targetGem.tipLoptice.gemType = GemTypeEnum.Jumper;
        targetGem.sprtRenderer.enabled = false;
        jumper.localScale = Vector3.one;
        jumper.localPosition = Vector3.zero;
        targetGem.myTransform.Translate(0,0,-0.1f);
        // jumpThisTurn ends false on the target, so it hops on the next EndOfMoveRocket event
        // through the subscription added here.
        targetGem.jumpThisTurn = true;
        InGameManager.EndOfMoveRocket += targetGem.JumpOnNext;
        targetGem.jumpThisTurn = false;
        // Releases what JumpOnNext took: the moving-list entry, the input lock and the jumping
        // count. The target's claim from the scan is cleared too.
        InGameManager.brojLopticaKojeSeKrecu.Remove(this);
        InGameManager.potezDozvoljen = true;
        krecemSe = false;
        _root_.jumping--;
        targetGem.vecProverena = false;
        _root_.gameObject.SendMessage("CheckLopticeKojeSeKrecu");
    }

    /// <summary>
    /// Runs when a killer bomb's count reaches 0. Yielding a plain float waits one frame, and the
    /// loop then waits for potezDozvoljen. If the game has not already ended and the bomb is still
    /// on the board, it plays the explosion at the bomb and waits 1.2 s. It then strips the bomb
    /// back to a plain piece and calls AnimiranjeKrajaFail.
    /// </summary>
    IEnumerator EndGame()
    {
        yield return 0.1f;
        while (!InGameManager.potezDozvoljen)
        {
            yield return null;
            yield return null;
        }
        if (!InGameManager.endOfGame)
        {
            if (!markedForDestroy)
            {
                if (SoundManager.soundOn)
                {
                    _root_.soundDestroyBomb.GetComponent<AudioSource>().Play();
                }
                GameObject eksp = GameObject.Find("Bomba HOLDER");
                float val = Camera.main.GetComponent<Camera>().orthographicSize * Camera.main.aspect;
                // The shared "Bomba HOLDER" effect object is moved onto this bomb; z -3.837691
                // places it apart from the pieces.
                eksp.transform.position = new Vector3(myTransform.position.x, myTransform.position.y , -3.837691f);
                eksp.transform.GetChild(0).GetComponent<Animator>().Play("Baloon explode");
                yield return new WaitForSeconds(1.2f);
                tipLoptice.gemType = GemTypeEnum.Regular;
                Destroy(transform.GetChild(0).GetChild(0).gameObject);
                InGameManager.EndOfMove -= KrajPoteza;
                _root_.AnimiranjeKrajaFail();
            }
        }
    }
    /// <summary>
    /// Ends the level when a rocket can climb no further or meets a Dead piece. readyToFinish acts
    /// as a latch, so only the first rocket to get here runs it, and MouseDownClick refuses new
    /// clicks while it is set. Input is blocked, and the coroutine waits until potezDozvoljen is
    /// set true again by other code. It then plays the explosion and calls AnimiranjeKrajaFail, and
    /// 1.2 s later repaints the rocket as a plain piece.
    /// </summary>
    IEnumerator EndGameRocket()
    {
        if (!_root_.readyToFinish)
        {
            InGameManager.potezDozvoljen = false;
            _root_.readyToFinish = true;
            yield return 0.1f;
            while (!InGameManager.potezDozvoljen)
            {
                yield return null;
                yield return null;
            }
            if (!InGameManager.endOfGame)
            {
                if (!markedForDestroy)
                {
                    if (SoundManager.soundOn)
                    {
                        _root_.soundDestroyBomb.GetComponent<AudioSource>().Play();
                    }
                    GameObject eksp = GameObject.Find("Baloon HOLDER");
                    float val = Camera.main.GetComponent<Camera>().orthographicSize * Camera.main.aspect;
                    Debug.Log(myTransform.transform.position.ToString());
                    eksp.transform.position = new Vector3(myTransform.position.x, myTransform.position.y, -3.837691f);
                    // endRocketGame and the handler removal happen before the waits, so no further
                    // climb starts from this rocket during the ending.
                    _root_.endRocketGame = true;
                    eksp.transform.GetChild(0).GetComponent<Animator>().Play("Baloon explode");
                    InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
                    yield return new WaitForSeconds(1.2f);
                    _root_.AnimiranjeKrajaFail();
                    yield return new WaitForSeconds(1.2f);
                    tipLoptice.gemType = GemTypeEnum.Regular;
                    OfarbajSe((int)tipLoptice.gemColor, "R");
                    sprtRenderer.enabled = true;
                    Destroy(transform.GetChild(0).GetChild(0).gameObject);
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Started through Invoke with a random delay of 0 to 0.3 s, so contagious pieces start their
    /// idle clip at different times.
    /// </summary>
    private void PlayContagious()
    {
        sprtRenderer.GetComponent<Animation>()["Cokolada idle"].layer = 2;
        sprtRenderer.GetComponent<Animation>().Play("Cokolada idle");
    }

    /// <summary>
    /// Infects the piece. The old kind's attachment and end-of-move handler are removed first,
    /// because the new tipLoptice no longer records what was attached. A killer bomb also gives
    /// back its bombOnScreen count, and a chameleon stops a pending recolour. The piece becomes a
    /// black Contagious with the sprite OfarbajSe uses for that kind.
    /// </summary>
    public void switchToContagiuos()
    {
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb || tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket-= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if(tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            StopCoroutine("ChangeColor");
            InGameManager.EndOfMoveRocket-= KrajPotezaChameleon;
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
        }
        if (SoundManager.soundOn)
        {
            _root_.soundMakeInfected.PlayOneShot(_root_.soundMakeInfected.clip);
        }
        pointValue = 50;
        Invoke("PlayContagious", UnityEngine.Random.Range(0f, 0.3f));
        tipLoptice = new Gem(GemColorEnum.Black, GemTypeEnum.Contagious);
        sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 8];
    }

    /// <summary>
    /// Converts the piece to a colour bomb in place after a match. Chain flags are reset so Update
    /// does not remove it with the chain. The cell gets the effects of being cleared (neighbours,
    /// jelly and collection goals), and the old kind is torn down. Every kind test runs before
    /// tipLoptice is replaced, because each reads the old kind.
    /// </summary>
    public void switchToBomb()
    {
        vecProverena = false;
        krecemSe = false;
        lanacUspesan = false;
        if (dontNotifyNeighbours == false)
        {
            _root_.NotifyNeighbours(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
        {
            _root_.BreakJelly(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
        {
            _root_.CollectStuff2(this);
        }
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }

        if (SoundManager.soundOn)
        {
            _root_.soundMakeBomb.PlayOneShot(_root_.soundMakeBomb.clip);
        }
        if (transform!=null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 50;
        
        sprtRenderer.GetComponent<Animation>()["SlatkisBombaKuca"].layer = 2;
        sprtRenderer.GetComponent<Animation>().Play("SlatkisBombaKuca");
        // bombCounter 1 gives the bomb two detonations; the Bomb branch of Update's removal phase
        // consumes them.
        bombCounter = 1;
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        // A striped piece fires its line as it becomes a bomb.
        if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            _root_.DestroyHorizontal(polozajUmatrici, 1, false);
        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            _root_.DestroyVertical(polozajUmatrici, 1, false);
        }
        tipLoptice = new Gem(tipLoptice.GemColor, GemTypeEnum.Bomb);
        // The sprite index is colour + 6 * kind, with six entries per kind: colour 2 with kind 3
        // reads entry 20.
        sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        // Update clears this on every frame that moveEnd is set.
        dontDestroyThisTurn = true;
    }
    /// <summary>
    /// Variant driven by x. With 2, used by OfarbajSe for a bomb painted directly, it skips the
    /// neighbour notification and sets dontShuffle. With 3 it skips jelly and collection, and with
    /// 0 it leaves dontDestroyThisTurn unset. Unlike the parameterless form, it does not reset the
    /// chain flags.
    /// </summary>
    public void switchToBomb(int x)
    {
        if (x != 2)
        {
            if (dontNotifyNeighbours == false)
            {
                _root_.NotifyNeighbours(polozajUmatrici);
            }
        }
        else
        {
            dontShuffle = true;
        }
        if (x!=3)
        {
        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
        {
            _root_.BreakJelly(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
        {
            _root_.CollectStuff2(this);
        }
        }
        if (SoundManager.soundOn)
        {
            _root_.soundMakeBomb.PlayOneShot(_root_.soundMakeBomb.clip);
        }
        if (transform != null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 50;
        
        sprtRenderer.GetComponent<Animation>()["SlatkisBombaKuca"].layer = 2;
        sprtRenderer.GetComponent<Animation>().Play("SlatkisBombaKuca");
        bombCounter = 1;
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            _root_.DestroyHorizontal(polozajUmatrici, 1, false);
        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            _root_.DestroyVertical(polozajUmatrici, 1, false);
        }
        tipLoptice = new Gem(tipLoptice.GemColor, GemTypeEnum.Bomb);
        sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        if (x!=0)
        {
        dontDestroyThisTurn = true;
        }
    }

    #region menjamLoptice
    /// <summary>
    /// Makes a white SpecialSuper without the cleared-cell effects (no neighbours, jelly or
    /// collection). DisableMake and numberOfSpecial++ are undone by numberOfSpecial-- and
    /// EnableMake when the piece is removed in Update or pushed off in AnimateOneUp. The effect
    /// prefab goes under the piece root rather than child 0, so it is not read as the first
    /// attachment.
    /// </summary>
    public void switchToSpecial2()
    {
        _root_.DisableMake();
        _root_.numberOfSpecial++;
        if (SoundManager.soundOn)
        {
            _root_.soundMakeSuper.PlayOneShot(_root_.soundMakeSuper.clip);
        }
        if (transform != null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 100;
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            _root_.DestroyHorizontal(polozajUmatrici, 1, false);

        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            _root_.DestroyVertical(polozajUmatrici, 1, false);

        }
        // The super kind is always white, whatever colour the piece had.
        tipLoptice = new Gem(GemColorEnum.White, GemTypeEnum.SpecialSuper);
        sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 9];
        ((GameObject)Instantiate(_root_.SpecialAnimation, myTransform.position, Quaternion.identity)).transform.parent = myTransform;
        dontDestroyThisTurn = true;
    }
    /// <summary>
    /// Form used by OfarbajSe for a SpecialSuper painted from data. It sets dontShuffle, skips the
    /// neighbour notification and does not set dontDestroyThisTurn; otherwise it follows
    /// switchToSpecial.
    /// </summary>
    public void switchToSpecial3()
    {
        _root_.DisableMake();
        _root_.numberOfSpecial++;
        dontShuffle = true;
        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
        {
            _root_.BreakJelly(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
        {
            _root_.CollectStuff2(this);
        }
        if (SoundManager.soundOn)
        {
            _root_.soundMakeSuper.PlayOneShot(_root_.soundMakeSuper.clip);
        }
        if (transform != null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 100;
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            _root_.DestroyHorizontal(polozajUmatrici, 1, false);

        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            _root_.DestroyVertical(polozajUmatrici, 1, false);

        }
        tipLoptice = new Gem(GemColorEnum.White, GemTypeEnum.SpecialSuper);
        sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 9];
        ((GameObject)Instantiate(_root_.SpecialAnimation, myTransform.position, Quaternion.identity)).transform.parent = myTransform;
    }

    /// <summary>
    /// Full conversion to SpecialSuper after a match. It runs the neighbour, jelly and collection
    /// effects of a cleared cell and tears down the old kind. A striped piece fires its line first,
    /// and the new piece is protected for the rest of the move.
    /// </summary>
    public void switchToSpecial()
    {
        _root_.DisableMake();
        _root_.numberOfSpecial++;
        if (dontNotifyNeighbours == false)
        {
            _root_.NotifyNeighbours(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
        {
            _root_.BreakJelly(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
        {
            _root_.CollectStuff2(this);
        }
        if (SoundManager.soundOn)
        {
            _root_.soundMakeSuper.PlayOneShot(_root_.soundMakeSuper.clip);
        }
        if (transform != null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 100;
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            _root_.DestroyHorizontal(polozajUmatrici, 1, false);

        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            _root_.DestroyVertical(polozajUmatrici, 1, false);

        }
        tipLoptice = new Gem(GemColorEnum.White, GemTypeEnum.SpecialSuper);
        sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 9];
        ((GameObject)Instantiate(_root_.SpecialAnimation, myTransform.position, Quaternion.identity)).transform.parent = myTransform;
        dontDestroyThisTurn = true;
    }
    /// <summary>
    /// Converts to a horizontal striped piece. A piece that is already horizontal fires its row
    /// before the teardown, and a vertical one fires its column after it.
    /// </summary>
    public void switchToSpecialHorizontal()
    {
        if (dontNotifyNeighbours == false)
        {
            _root_.NotifyNeighbours(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
        {
            _root_.BreakJelly(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
        {
            _root_.CollectStuff2(this);
        }
        if (SoundManager.soundOn)
        {
            _root_.soundMakeStriped.PlayOneShot(_root_.soundMakeStriped.clip);
        }
        if (transform != null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 50;
        
        // Layer 2 plays the making clip above the layer-1 landing clips that Update starts.
        sprtRenderer.GetComponent<Animation>()["SlatkisHorizontalnoKuca"].layer = 2;
        sprtRenderer.GetComponent<Animation>().Play("SlatkisHorizontalnoKuca");
        if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            _root_.DestroyHorizontal(polozajUmatrici, 1, false);
        }
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            _root_.DestroyVertical(polozajUmatrici, 1, false);

        }
        tipLoptice = new Gem(tipLoptice.GemColor, GemTypeEnum.SpecialHorizontal);
        sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        dontDestroyThisTurn = true;
    }
    /// <summary>
    /// With x = 2 (painting from data), it skips the neighbour notification, the firing of an
    /// existing stripe and the move protection, and sets dontShuffle. With x = 3 it skips jelly and
    /// collection.
    /// </summary>
    public void switchToSpecialHorizontal(int x)
    {
        if (x != 2)
        {
            if (dontNotifyNeighbours == false)
            {
                _root_.NotifyNeighbours(polozajUmatrici);
            }
        }
        else
        {
            dontShuffle = true;
        }
        if (x!=3)
        {
        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
        {
            _root_.BreakJelly(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
        {
            _root_.CollectStuff2(this);
        }
        }
        if (SoundManager.soundOn)
        {
            _root_.soundMakeStriped.PlayOneShot(_root_.soundMakeStriped.clip);
        }
        if (transform != null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 50;
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        sprtRenderer.GetComponent<Animation>()["SlatkisHorizontalnoKuca"].layer = 2;
        sprtRenderer.GetComponent<Animation>().Play("SlatkisHorizontalnoKuca");
        // A piece that is already striped fires its line here unless it is being painted with x =
        // 2.
        if (x != 2)
        {
            if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
            {
                _root_.DestroyHorizontal(polozajUmatrici, 1, false);
            }
            if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
            {
                _root_.DestroyVertical(polozajUmatrici, 1, false);

            }
        }
        tipLoptice = new Gem(tipLoptice.GemColor, GemTypeEnum.SpecialHorizontal);
        sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        if (x != 2)
        {
            dontDestroyThisTurn = true;
        }
    }
    /// <summary>
    /// Vertical counterpart of switchToSpecialHorizontal; here both existing stripe kinds fire
    /// after the teardown.
    /// </summary>
    public void switchToSpecialVertical()
    {
        if (dontNotifyNeighbours == false)
        {
            _root_.NotifyNeighbours(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
        {
            _root_.BreakJelly(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
        {
            _root_.CollectStuff2(this);
        }
        if (SoundManager.soundOn)
        {
            _root_.soundMakeStriped.PlayOneShot(_root_.soundMakeStriped.clip);
        }
        if (transform != null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 50;
        sprtRenderer.GetComponent<Animation>()["SlatkisVertikalnoKuca"].layer = 2;
        sprtRenderer.GetComponent<Animation>().Play("SlatkisVertikalnoKuca");
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            _root_.DestroyHorizontal(polozajUmatrici, 1, false);

        }
        if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            _root_.DestroyVertical(polozajUmatrici, 1, false);

        }
        tipLoptice = new Gem(tipLoptice.GemColor, GemTypeEnum.SpecialVertical);
        sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        dontDestroyThisTurn = true;
    }
    /// <summary>
    /// x = 2 behaves as in the horizontal overload. Any other value, 3 included, runs jelly and
    /// collection, since this overload has no x != 3 test.
    /// </summary>
    public void switchToSpecialVertical(int x)
    {
        if (x != 2)
        {
            if (dontNotifyNeighbours == false)
            {
                _root_.NotifyNeighbours(polozajUmatrici);
            }
        }
        else
        {
            dontShuffle = true;
        }
        if (SoundManager.soundOn)
        {
            _root_.soundMakeStriped.PlayOneShot(_root_.soundMakeStriped.clip);
        }
        if (transform != null)
        {
            _root_.bljesakSpecijalna.transform.position = myTransform.position;
            _root_.bljesakSpecijalna.Play();
        }
        
        pointValue = 50;
        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
        {
            _root_.BreakJelly(polozajUmatrici);
        }
        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
        {
            _root_.CollectStuff2(this);
        }
         sprtRenderer.GetComponent<Animation>()["SlatkisVertikalnoKuca"].layer = 2;
        sprtRenderer.GetComponent<Animation>().Play("SlatkisVertikalnoKuca");
        if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMove -= KrajPoteza;
            _root_.bombOnScreen--;
        }
        if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
            Destroy(myTransform.GetChild(0).GetChild(0));
            sprtRenderer.enabled = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            Destroy(myTransform.GetChild(0).GetChild(0).gameObject);
            InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
        }
        if (x != 2)
        {
            if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
            {
                _root_.DestroyHorizontal(polozajUmatrici, 1, false);

            }
            if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
            {
                _root_.DestroyVertical(polozajUmatrici, 1, false);

            }
        }
        tipLoptice = new Gem(tipLoptice.GemColor, GemTypeEnum.SpecialVertical);
        sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        if (x != 2)
        {
            dontDestroyThisTurn = true;
        }
    }
    #endregion

    /// <summary>
    /// Thaws a Frozen piece into a plain one: it queues a particle burst at its position, plays the
    /// break sound and shows Sprites[colour]. Other kinds are left unchanged.
    /// </summary>
    public void UnFreeze()
    {
        if (tipLoptice.gemType == GemTypeEnum.Frozen)
        {
            _root_.pozicijeZaKamenPartikle.Add(myTransform.position);
            _root_.AnimatorControlerZaKamen();
            if (SoundManager.soundOn)
            {
                _root_.soundDestroyFrozen.PlayOneShot(_root_.soundDestroyFrozen.clip);
            }

            pointValue = 10;
            tipLoptice.GemType = GemTypeEnum.Regular;
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor];
        }
    }
    /// <summary>
    /// Thaws a FrozenKillerBomb into a KillerBomb. The frozen sprite was colour + 24, and the
    /// thawed one is the Sprites[colour] that OfarbajSe gives a killer bomb. The bomb attachment
    /// and its countdown stay.
    /// </summary>
    public void UnFreezeBomb()
    {
        if (tipLoptice.gemType == GemTypeEnum.FrozenKillerBomb)
        {
            _root_.pozicijeZaKamenPartikle.Add(myTransform.position);
            _root_.AnimatorControlerZaKamen();
            if (SoundManager.soundOn)
            {
                _root_.soundDestroyFrozen.PlayOneShot(_root_.soundDestroyFrozen.clip);
            }

            pointValue = 100;
            tipLoptice.GemType = GemTypeEnum.KillerBomb;
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor];
        }
    }
    /// <summary>
    /// Flies the piece to the fixed point (4, 13, 0) at 25 units per second. The piece is neither
    /// destroyed nor removed from glavnaMatrica here.
    /// </summary>
    public void Saved()
    {
        StartCoroutine("SavedMoved");
    }

    IEnumerator SavedMoved()
    {
        yield return null;
        Vector3 poz = new Vector3(4, 13, 0);
        while (myTransform.position != poz)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, poz, 25 * UnityEngine.Time.deltaTime);
            // WaitForSeconds(0.001f) resumes no earlier than the next frame, so each pass is one
            // frame's step.
            yield return new WaitForSeconds(0.001f);
        }
    }
    public void MoveOutRestart()
    {
        StartCoroutine("ShuffleMoveOutRestart");
    }

    IEnumerator ShuffleMoveOutRestart()
    {
        // The delay depends on the cell: y / 20 + |4 - x| / 40 seconds. Cell (2, 6) leaves after
        // 0.3 + 0.05 = 0.35 s, so lower rows leave first. The piece then slides to pozitionOutside
        // and destroys itself.
        yield return new WaitForSeconds(targetPolozajUmatrici.y / 20f + Mathf.Abs(4 - targetPolozajUmatrici.x) / 40f);
        while (myTransform.position != pozitionOutside)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, pozitionOutside, 25 * Time.deltaTime);
            yield return null;
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Cancels a pending move-out; stopping by name works because that coroutine was started by
    /// name. The piece then returns to its target cell.
    /// </summary>
    public void MoveBackRestart()
    {
        StopCoroutine("ShuffleMoveOutRestart");
        StartCoroutine("ShuffleMoveBackestart");
    }

    IEnumerator ShuffleMoveBackestart()
    {
        Vector3 novpolozaj;
        // Jelly pieces go back to z 0.1, the depth OfarbajSe gives them, so they stay behind the
        // other pieces.
        if (tipLoptice.GemType == GemTypeEnum.Jelly || tipLoptice.GemType == GemTypeEnum.Jelly2)
        {
            novpolozaj = new Vector3(targetPolozajUmatrici.x, targetPolozajUmatrici.y, 0.1f);
        }
        else
        {
            novpolozaj = new Vector3(targetPolozajUmatrici.x, targetPolozajUmatrici.y, 0f);
        }
        yield return null;
        while (myTransform.position != novpolozaj)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, novpolozaj, 20 * Time.deltaTime);
            yield return new WaitForSeconds(0.001f);
        }
    }


    /// <summary>
    /// Joins brojLopticaKojeSeKrecu before sliding out. ShuffleMoveOut neither destroys the piece
    /// nor leaves the list, so MoveBack has to follow; its coroutine leaves the list on arrival.
    /// </summary>
    public void MoveOut()
    {
        InGameManager.brojLopticaKojeSeKrecu.Add(this);
        StartCoroutine("ShuffleMoveOut");
    }

    IEnumerator ShuffleMoveOut()
    {
        yield return new WaitForSeconds(targetPolozajUmatrici.y / 20f + Mathf.Abs(4 - targetPolozajUmatrici.x) / 40f);
        while (myTransform.position != pozitionOutside)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, pozitionOutside, 25 * Time.deltaTime);
            yield return new WaitForSeconds(0.001f);
        }
    }
    public void MoveBack()
    {
        StopCoroutine("ShuffleMoveOut");
        StartCoroutine("ShuffleMoveBack");
    }

    IEnumerator ShuffleMoveBack()
    {
        Vector3 novpolozaj = new Vector3(targetPolozajUmatrici.x, targetPolozajUmatrici.y, 0f);
        yield return null;
        while (myTransform.position != novpolozaj)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, novpolozaj, 20 * Time.deltaTime);
            yield return new WaitForSeconds(0.001f);
        }
        InGameManager.brojLopticaKojeSeKrecu.Remove(this);
    }

    /// <summary>
    /// Drops the gem from where it is into its own cell. spustam stays set until it lands.
    /// </summary>
    public void SpustiInPlace()
    {
        spustam = true;
        StartCoroutine("SpustiSe");
    }

    IEnumerator SpustiSe()
    {
        // Slides at 20 units per second and puts z back to 0; glavnaMatrica is not touched.
        Vector3 novpolozaj = new Vector3(targetPolozajUmatrici.x, targetPolozajUmatrici.y, 0f);
        while (myTransform.position != novpolozaj)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, novpolozaj, 20 * Time.deltaTime);
            yield return null;
        }
        spustam = false;
    }

    /// <summary>
    /// Sends the gem to another cell through the path mode of Update, first along its row and then
    /// along the new column. krecemSe stays set until it arrives.
    /// </summary>
    public void MoveToAnother(Vector2 polje)
    {
        // The piece keeps its current brzinaKretanja and is not added to brojLopticaKojeSeKrecu
        // here. Example: from (1,4) to (3,2), the Path is (3,4) then (3,2) and the first direction
        // is (1,0). For a target in the same column the direction is (0,0), so Update counts the
        // first waypoint as reached at once and turns toward the second.
        targetPolozajUmatrici = polje;
        Path = new Vector2[] { new Vector2(polje.x, polozajUmatrici.y), polje };
        currentPointOnPath = 0;
        smerKretanja = new Vector2(Mathf.Clamp(polje.x - polozajUmatrici.x, -1, 1), 0);
        krecemSe = true;
    }

    /// <summary>
    /// One hit on a stone kind. A Stone enters chain removal with redniBrojUlancu 1, which puts its
    /// removal threshold at 1 * 3 + 10 = 13 counted frames, and it joins the moving list meanwhile.
    /// Stone2 and Stone3 drop one level, showing the sprite OfarbajSe uses for the lower level. The
    /// tests run from weakest to strongest, so each call lowers a stone by one level only.
    /// </summary>
    public void BreakStone()
    {
        if (SoundManager.soundOn)
        {
            _root_.soundDestroyStone.PlayOneShot(_root_.soundDestroyStone.clip);
        }

        pointValue = 10;
        if (tipLoptice.GemType == GemTypeEnum.Stone)
        {
            // Stone collection counts only on balance and collect levels.
            if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns))
            {
                _root_.CollectStuff(this);
            }
            _root_.pozicijeZaKamenPartikle.Add(myTransform.position);
            _root_.AnimatorControlerZaKamen();
            krecemSe = true;//ovo se koristi za ceo ulanac pri magic breaker a pored toga tutia je loptica iz centra
            lanacUspesan = true;//ovo se koristi za loptice koje su u ulancu a nisu u centru
            vecProverena = true;
            redniBrojUlancu = 1;
            InGameManager.brojLopticaKojeSeKrecu.Add(this);
            canDrop = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Stone2)
        {
            _root_.pozicijeZaKamenPartikle.Add(myTransform.position);
            _root_.AnimatorControlerZaKamen();
            tipLoptice.GemType = GemTypeEnum.Stone;
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 7];
            canDrop = true;
        }
        if (tipLoptice.GemType == GemTypeEnum.Stone3)
        {
            _root_.pozicijeZaKamenPartikle.Add(myTransform.position);
            _root_.AnimatorControlerZaKamen();
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 6];
            tipLoptice.GemType = GemTypeEnum.Stone2;
            canDrop = true;
        }
    }

    public void AnimateTip()
    {
        // Layer 3 puts the hint clip above the landing and making clips.
        sprtRenderer.GetComponent<Animation>()["animirajTip"].layer = 3;
        sprtRenderer.GetComponent<Animation>().Play("animirajTip");
    }
    public void StopAnimTip()
    {
        sprtRenderer.GetComponent<Animation>().Stop("animirajTip");
        myTransform.localScale = Vector3.one;
        // Resetting the colour to white also clears SelektujSe's darkening.
        sprtRenderer.color = Color.white;
    }

    /// <summary>
    /// Second detonation for a bomb that landed with bombCounter 0. It leaves the moving list and
    /// waits until no other piece is moving. It then re-enters chain removal with redniBrojUlancu
    /// 0, where the else path of Update's Bomb branch calls DestroyBomb and destroys it. It also
    /// raises proveriRupe and clears killBomb and destroyBombAgain.
    /// </summary>
    IEnumerator WaitToBomb()
    {
        InGameManager.brojLopticaKojeSeKrecu.Remove(this);
        while (InGameManager.brojLopticaKojeSeKrecu.Count != 0)
        {
            yield return null;
            yield return null;
        }
        lanacUspesan = true;
        krecemSe = true;
        redniBrojUlancu = 0;
        vecProverena = true;
        InGameManager.brojLopticaKojeSeKrecu.Add(this);

        _root_.proveriRupe = true;
        InGameManager.killBomb = false;
        _root_.destroyBombAgain = false;
    }

    /// <summary>
    /// Set while a teleport clip plays; Update does nothing until SetTeleport clears it.
    /// </summary>
    private bool teleporting = false;

    void Update()
    {
        if (teleporting)
        {
            return;
        }
        // moveEnd is static, so while it is set every piece drops its one-move protection.
        if (GemScript.moveEnd)
        {
            dontDestroyThisTurn = false;
        }
        if (canDrop)
        {
            if (krecemSe && lanacUspesan == false)
            {
                // Straight mode is chosen when there is no Path; the piece glides along
                // smerKretanja toward targetPolozajUmatrici.
                bool a = false;
                if (Path == null)
                {
                    a = true;
                }
                else if (Path.Length == 0)
                {
                    a = true;
                }
                if (a)
                {
                    polozajUmatrici += brzinaKretanja * UnityEngine.Time.deltaTime * smerKretanja;
                    // Multiplying both sides by the direction lets one >= test work for either
                    // sign and ignore a still axis. Moving down (y direction -1) to row 2, y = 2.3
                    // gives -2.3 >= -2, false, and y = 1.95 gives -1.95 >= -2, true. An axis with
                    // direction 0 compares 0 >= 0.
                    if (polozajUmatrici.x * smerKretanja.x >= targetPolozajUmatrici.x * smerKretanja.x && polozajUmatrici.y * smerKretanja.y >= targetPolozajUmatrici.y * smerKretanja.y)
                    {
                        if (tipLoptice.GemType != GemTypeEnum.Jumper)
                        {
                            // Random.Range(0, 2) yields 0 or 1, so the landing clip is "Slatkis
                            // pad1" or "Slatkis pad2" on layer 1. Jumpers have their own visual
                            // and skip it.
                            sprtRenderer.GetComponent<Animation>()["Slatkis pad" + ((UnityEngine.Random.Range(0, 2)) + 1)].layer = 1;
                            sprtRenderer.GetComponent<Animation>().Play("Slatkis pad" + ((UnityEngine.Random.Range(0, 2)) + 1));
                        }
                        krecemSe = false;
                        currentPointOnPath = 0;
                        // Snaps to the exact cell, so the last frame's overshoot does not remain.
                        polozajUmatrici = targetPolozajUmatrici;
                        // A bomb that has used its first blast stays in the moving list and waits
                        // for its second. Every other piece leaves the list on landing.
                        if (tipLoptice.GemType == GemTypeEnum.Bomb && bombCounter == 0)
                        {
                            vecProverena = true;
                            InGameManager.killBomb = true;
                            StartCoroutine("WaitToBomb");
                        }
                        else
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        // A rocket that lands with at least three rows above it, or under a
                        // teleporter, plays the calmer clip. This is the opposite of ClimbUp's
                        // warning test.
                        if (tipLoptice.GemType == GemTypeEnum.Rocket)
                        {
                            if (_root_.teleporteri != null)
                            {
                                if (polozajUmatrici.y + 3 < _root_.brojVrsta || _root_.teleporteri.ContainsKey(polozajUmatrici.x + ":" + (polozajUmatrici.y + 1)))
                                {
                                    myTransform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("raketa se trese 1");
                                }
                            }
                            else
                            {
                                if (polozajUmatrici.y + 3 < _root_.brojVrsta)
                                {
                                    myTransform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("raketa se trese 1");
                                }
                            }
                        }
                        // The horizontal component is dropped after arrival and the vertical one
                        // kept.
                        smerKretanja = new Vector2(0, smerKretanja.y);
                    }
                    // Straight mode moves the transform but does not write glavnaMatrica; path
                    // mode does so on arrival.
                    myTransform.position = new Vector3(polozajUmatrici.x, polozajUmatrici.y, 0);
                    // A drop-down piece resting on the row that bringDownEndPos gives for its
                    // column is collected. Its cell is cleared, and its attachment is detached and
                    // set to z -4.2 to play its clip apart from the piece. The manager is told
                    // through BringDownStuff, and the piece is destroyed.
                    if (tipLoptice.GemType == GemTypeEnum.DropDown && krecemSe == false)
                    {
                        if (Mathf.Abs(_root_.bringDownEndPos[(int)myTransform.position.x] - myTransform.localPosition.y) < 0.01f)
                        {
                            _root_.glavnaMatrica[(int)targetPolozajUmatrici.x, (int)targetPolozajUmatrici.y] = null;
                            GameObject xxx = myTransform.GetChild(0).FindChild("MALECKI HOLDER ELEMENT 1(Clone)").gameObject;
                            xxx.transform.parent = null;
                            xxx.transform.position = new Vector3(xxx.transform.position.x, xxx.transform.position.y, -4.2f);
                            xxx.transform.GetChild(0).gameObject.GetComponent<Animation>().Play();
                            krecemSe = false;
                            _root_.BringDownStuff(this);
                            Destroy(gameObject);
                            markedForDestroy = true;

                        }

                    }
                    return;
                }
                else
                {

                    // Path mode: the same stepping, with the current waypoint as the goal.
                    polozajUmatrici += brzinaKretanja * UnityEngine.Time.deltaTime * smerKretanja;
                    // A negative waypoint starts a teleport: motion stops, the teleport clip
                    // plays, and the signs are flipped to give the real cell. After two thirds of
                    // the clip, SetTeleport puts the piece there and moves on to the next
                    // waypoint. After the game ends, the jump is immediate.
                    if (Path[currentPointOnPath].x < 0 || Path[currentPointOnPath].y < 0)
                    {
                        teleporting = true;
                        if (tipLoptice.GemType != GemTypeEnum.Jumper)
                        {
                            sprtRenderer.GetComponent<Animation>().Play("teleportCandy");
                        }
                        Path[currentPointOnPath].x = -Path[currentPointOnPath].x;
                        Path[currentPointOnPath].y = -Path[currentPointOnPath].y;
                        brzinaKretanja = 0;
                        if (!InGameManager.endOfGame)
                        {
                            Invoke("SetTeleport", sprtRenderer.GetComponent<Animation>()["teleportCandy"].length * 2f / 3f);
                        }
                        else
                        {
                            SetTeleport();
                        }
                        return;

                    }
                    if (polozajUmatrici.x * smerKretanja.x >= Path[currentPointOnPath].x * smerKretanja.x && polozajUmatrici.y * smerKretanja.y >= Path[currentPointOnPath].y * smerKretanja.y)
                    {
                        // Past the last waypoint, the landing clip plays unless the recolour or
                        // teleport clip is running. After a teleport it is queued behind that
                        // clip.
                        if (Path.Length <= ++currentPointOnPath)
                        {
                            if (!sprtRenderer.GetComponent<Animation>().IsPlaying("chameleoneColor")&&!sprtRenderer.GetComponent<Animation>().IsPlaying("teleportCandy"))
                            {
                                if (tipLoptice.GemType != GemTypeEnum.Jumper)
                                {
                                    sprtRenderer.GetComponent<Animation>()["Slatkis pad" + ((UnityEngine.Random.Range(0, 2)) + 1)].layer = 1;
                                    sprtRenderer.GetComponent<Animation>().Play("Slatkis pad" + ((UnityEngine.Random.Range(0, 2)) + 1));
                                }
                            }
                            else
                            {
                                if (sprtRenderer.GetComponent<Animation>().IsPlaying("teleportCandy") && tipLoptice.GemType != GemTypeEnum.Jumper)
                                {
                                    sprtRenderer.GetComponent<Animation>()["Slatkis pad" + ((UnityEngine.Random.Range(0, 2)) + 1)].layer = 1;
                                    sprtRenderer.GetComponent<Animation>().PlayQueued("Slatkis pad" + ((UnityEngine.Random.Range(0, 2)) + 1));
                                }
                            }
                            krecemSe = false;
                            currentPointOnPath = 0;
                            polozajUmatrici = targetPolozajUmatrici;
                            // Path mode registers the piece in its target cell on arrival.
                            _root_.glavnaMatrica[(int)targetPolozajUmatrici.x, (int)targetPolozajUmatrici.y] = this;
                            if (tipLoptice.GemType == GemTypeEnum.Bomb && bombCounter == 0)
                            {
                                vecProverena = true;
                                InGameManager.killBomb = true;
                                StartCoroutine("WaitToBomb");
                            }
                            else
                            {
                                InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                            }
                            if (tipLoptice.GemType == GemTypeEnum.Rocket)
                            {
                                if (_root_.teleporteri != null)
                                {
                                    if (polozajUmatrici.y + 3 < _root_.brojVrsta || _root_.teleporteri.ContainsKey(polozajUmatrici.x + ":" + (polozajUmatrici.y + 1)))
                                    {
                                        myTransform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("raketa se trese 1");
                                    }
                                }
                                else
                                {
                                    if (polozajUmatrici.y + 3 < _root_.brojVrsta)
                                    {
                                        myTransform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("raketa se trese 1");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Turns toward the next waypoint, each axis set separately by
                            // comparing rounded coordinates. At (3,4) heading for (3,2) the
                            // direction becomes (0,-1). If both axes differ, the step is diagonal.
                            smerKretanja = new Vector2(0, 0);
                            if (Mathf.RoundToInt(Path[currentPointOnPath].x) > Mathf.RoundToInt(polozajUmatrici.x))
                            {
                                smerKretanja.x = 1;
                            }
                            else if (Mathf.RoundToInt(Path[currentPointOnPath].x) < Mathf.RoundToInt(polozajUmatrici.x))
                            {
                                smerKretanja.x = -1;
                            }
                            if (Mathf.RoundToInt(Path[currentPointOnPath].y) > Mathf.RoundToInt(polozajUmatrici.y))
                            {
                                smerKretanja.y = 1;
                            }
                            else if (Mathf.RoundToInt(Path[currentPointOnPath].y) < Mathf.RoundToInt(polozajUmatrici.y))
                            {
                                smerKretanja.y = -1;
                            }
                        }
                    }
                    myTransform.position = new Vector3(polozajUmatrici.x, polozajUmatrici.y, 0);
                    if (tipLoptice.GemType == GemTypeEnum.DropDown && krecemSe == false)
                    {
                        if (Mathf.Abs(_root_.bringDownEndPos[(int)myTransform.position.x] - myTransform.localPosition.y) < 0.01f)
                        {
                            _root_.glavnaMatrica[(int)targetPolozajUmatrici.x, (int)targetPolozajUmatrici.y] = null;
                            GameObject xxx = myTransform.GetChild(0).FindChild("MALECKI HOLDER ELEMENT 1(Clone)").gameObject;
                            xxx.transform.parent = null;
                            xxx.transform.position = new Vector3(xxx.transform.position.x, xxx.transform.position.y, -4.2f);
                            xxx.transform.GetChild(0).gameObject.GetComponent<Animation>().Play();
                            krecemSe = false;
                            _root_.BringDownStuff(this);
                            Destroy(gameObject);
                            markedForDestroy = true;
                        }

                    }
                    return;
                }
            }
            else if (krecemSe && lanacUspesan == true)
            {
                // Removal: counts the frames since the piece entered the chain.
                brojacPredEksploziju++;
                // Shrink phase: each frame pushes the piece back 0.1 in z and shrinks x and y by
                // 0.1, while z scale grows by 0.1. The kinds listed flash once. A bomb on its
                // first blast (bombCounter 1) keeps its size.
                if (brojacPredEksploziju > redniBrojUlancu * brzinaNestajanjaSledeceg)
                {
                    if (tipLoptice.GemType == GemTypeEnum.MagicBreaker || tipLoptice.GemType == GemTypeEnum.Rocket ||
                    tipLoptice.GemType == GemTypeEnum.KillerBomb || (int)tipLoptice.GemType == 0 || tipLoptice.GemType == GemTypeEnum.SpecialSuper ||
                    tipLoptice.GemType == GemTypeEnum.Contagious || tipLoptice.GemType == GemTypeEnum.Chameleon || tipLoptice.GemType == GemTypeEnum.Jumper)
                    {
                        if (!onceDestroySpecial)
                        {
                            if (!ubijaCrna)
                            {
                                _root_.bljesak.transform.position = myTransform.position;
                                _root_.bljesak.Play();
                            }
                            else
                            {
                                _root_.bljesakCrnaUbija.transform.position = myTransform.position;
                                _root_.bljesakCrnaUbija.Play();
                            }
                            onceDestroySpecial = true;
                        }
                        myTransform.position += new Vector3(0, 0, 0.1f);
                        myTransform.localScale -= new Vector3(0.1f, 0.1f, -0.1f);
                    }
                    if (tipLoptice.GemType == GemTypeEnum.Bomb && bombCounter != 1)
                    {
                        myTransform.position += new Vector3(0, 0, 0.1f);
                        myTransform.localScale -= new Vector3(0.1f, 0.1f, -0.1f);
                    }
                    if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
                    {
                        myTransform.position += new Vector3(0, 0, 0.1f);
                        myTransform.localScale -= new Vector3(0.1f, 0.1f, -0.1f);
                        if (!onceDestroySpecial)
                        {
                            if (!ubijaCrna)
                            {
                                _root_.bljesak.transform.position = myTransform.position;
                                _root_.bljesak.Play();
                            }
                            else
                            {
                                _root_.bljesakCrnaUbija.transform.position = myTransform.position;
                                _root_.bljesakCrnaUbija.Play();
                            }
                            onceDestroySpecial = true;
                        }
                    }
                    if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
                    {
                        myTransform.position += new Vector3(0, 0, 0.1f);
                        myTransform.localScale -= new Vector3(0.1f, 0.1f, -0.1f);
                        if (!onceDestroySpecial)
                        {
                            if (!ubijaCrna)
                            {
                                _root_.bljesak.transform.position = myTransform.position;
                                _root_.bljesak.Play();
                            }
                            else
                            {
                                _root_.bljesakCrnaUbija.transform.position = myTransform.position;
                                _root_.bljesakCrnaUbija.Play();
                            }
                            onceDestroySpecial = true;
                        }
                    }
                }
                // Removal phase, ten frames after shrinking starts; each kind has its own ending.
                // Kinds with end-of-move handlers unsubscribe them. Kinds that clear a cell notify
                // neighbours and apply jelly and collection. Most branches skip the moving-list
                // removal for an already-marked piece.
                if (brojacPredEksploziju > brzinaNestajanjaSledeceg * redniBrojUlancu + 10)
                {
                    // A kind-0 piece goes through every cleared-cell effect and is destroyed.
                    if ((int)tipLoptice.GemType == 0)
                    {
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        if (dontNotifyNeighbours == false)
                        {
                            _root_.NotifyNeighbours(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
                        {
                            _root_.BreakJelly(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
                            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
                        {
                            _root_.CollectStuff(this);
                        }
                        Destroy(gameObject);
                        markedForDestroy = true;
                    }
                    // Chameleon, rocket and killer bomb endings match the kind-0 one, plus
                    // dropping their own end-of-move handler. The killer bomb also gives back its
                    // bombOnScreen count.
                    if (tipLoptice.GemType == GemTypeEnum.Chameleon)
                    {
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        if (dontNotifyNeighbours == false)
                        {
                            _root_.NotifyNeighbours(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
                        {
                            _root_.BreakJelly(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
                            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
                        {
                            _root_.CollectStuff(this);
                        }
                        InGameManager.EndOfMoveRocket -= KrajPotezaChameleon;
                        Destroy(gameObject);
                        markedForDestroy = true;
                    }
                    if (tipLoptice.GemType == GemTypeEnum.Rocket)
                    {
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        if (dontNotifyNeighbours == false)
                        {
                            _root_.NotifyNeighbours(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
                        {
                            _root_.BreakJelly(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
                            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
                        {
                            _root_.CollectStuff(this);
                        }
                        InGameManager.EndOfMoveRocket -= KrajPotezaRocket;
                        Destroy(gameObject);
                        markedForDestroy = true;
                    }
                    if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
                    {
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        if (dontNotifyNeighbours == false)
                        {
                            _root_.NotifyNeighbours(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
                        {
                            _root_.BreakJelly(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
                            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
                        {
                            _root_.CollectStuff(this);
                        }
                        InGameManager.EndOfMove -= KrajPoteza;
                        _root_.bombOnScreen--;
                        Destroy(gameObject);
                        markedForDestroy = true;
                    }
                    // A MagicBreaker only leaves the moving list and is destroyed, with no
                    // neighbour, jelly or collection effects.
                    if (tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                    {
                        InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        Destroy(gameObject);
                        markedForDestroy = true;
                    }
                    if (tipLoptice.GemType == GemTypeEnum.Jumper)
                    {
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        InGameManager.EndOfMoveRocket -= JumpOnNext;
                        Destroy(gameObject);
                        markedForDestroy = true;
                    }
                    // Reached by stones that BreakStone sent into chain removal.
                    if (tipLoptice.GemType == GemTypeEnum.Stone)
                    {
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        Destroy(gameObject);
                        markedForDestroy = true;
                    }
                    // A striped piece fires its line before it disappears. Its collection counts
                    // only on balance and collect levels.
                    if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
                    {
                        {
                            _root_.DestroyHorizontal(polozajUmatrici, 1, false);
                        }
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns))
                        {
                            _root_.CollectStuff(this);
                        }
                        if (dontNotifyNeighbours == false)
                        {
                            _root_.NotifyNeighbours(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
                        {
                            _root_.BreakJelly(polozajUmatrici);
                        }
                        markedForDestroy = true;
                        Destroy(gameObject);
                    }
                    if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
                    {
                        {
                            _root_.DestroyVertical(polozajUmatrici, 1, false);
                        }
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        markedForDestroy = true;
                        Destroy(gameObject);
                        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns))
                        {
                            _root_.CollectStuff(this);
                        }
                        if (dontNotifyNeighbours == false)
                        {
                            _root_.NotifyNeighbours(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
                        {
                            _root_.BreakJelly(polozajUmatrici);
                        }
                    }
                    // With a blast left (bombCounter 1), the bomb calls DestroyBomb with true as
                    // its third argument and applies jelly and collection. It then drops the
                    // counter to 0 and resets chain state with redniBrojUlancu -1, so it stays on
                    // the board. When it lands again, Update routes it through WaitToBomb. The
                    // next pass takes the else path: DestroyBomb with false, then the piece is
                    // destroyed.
                    if (tipLoptice.GemType == GemTypeEnum.Bomb)
                    {
                        if (bombCounter == 1)
                        {
                            Debug.Log("LOGLOG3 " + InGameManager.brojLopticaKojeSeKrecu);
                            _root_.DestroyBomb(polozajUmatrici, false, true, gameObject);
                        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
                        {
                            _root_.BreakJelly(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
                            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
                        {
                            _root_.CollectStuff2(this);
                        }
                            bombCounter--;
                            if (!markedForDestroy)
                            {
                                InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                            }
                            krecemSe = false;
                            lanacUspesan = false;
                            vecProverena = false;
                            redniBrojUlancu = -1;
                        }
                        else
                        {
                            Debug.Log("LOGLOG");
                            _root_.DestroyBomb(polozajUmatrici, false, false, gameObject);
                            if (!markedForDestroy)
                            {
                                InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                            }
                            Destroy(gameObject);
                            markedForDestroy = true;
                        }
                    }
                    // Removing a SpecialSuper gives back the counts taken when it was made;
                    // DestroySuper runs unless superRegularDestroy is set. polozajUmatrici can
                    // still be read after Destroy, since Unity destroys the object at the end of
                    // the frame.
                    if (tipLoptice.GemType == GemTypeEnum.SpecialSuper)
                    {
                        _root_.numberOfSpecial--;
                        _root_.EnableMake();

                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        Destroy(gameObject);
                        markedForDestroy = true;
                        if (!superRegularDestroy)
                        {
                            _root_.DestroySuper();
                        }
                        if (_root_.LevelTypeContains(GameTypes.JellyTurns) || _root_.LevelTypeContains(GameTypes.JellyTime))
                        {
                            _root_.BreakJelly(polozajUmatrici);
                        }
                        if (_root_.LevelTypeContains(GameTypes.BalanceTime) || _root_.LevelTypeContains(GameTypes.BalanceTurns) || _root_.LevelTypeContains(GameTypes.CollectTime) || _root_.LevelTypeContains(GameTypes.CollectTurns)
                            || _root_.LevelTypeContains(GameTypes.RocketTurns) || _root_.LevelTypeContains(GameTypes.RocketTime))
                        {
                            _root_.CollectStuff(this);
                        }
                        if (dontNotifyNeighbours == false)
                        {
                            _root_.NotifyNeighbours(polozajUmatrici);
                        }
                    }
                    else if (tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
                    {
                        // Frozen kinds survive a chain. They leave it with reset state, burst
                        // particles and thaw one level, as UnFreeze and UnFreezeBomb do.
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        krecemSe = false;
                        lanacUspesan = false;
                        vecProverena = false;
                        redniBrojUlancu = -1;
                        _root_.pozicijeZaKamenPartikle.Add(myTransform.position);
                        _root_.AnimatorControlerZaKamen();
                        tipLoptice.GemType = GemTypeEnum.KillerBomb;
                        sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor];
                    }
                    else if (tipLoptice.GemType == GemTypeEnum.Frozen)
                    {
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        krecemSe = false;
                        lanacUspesan = false;
                        vecProverena = false;
                        redniBrojUlancu = -1;
                        _root_.pozicijeZaKamenPartikle.Add(myTransform.position);
                        _root_.AnimatorControlerZaKamen();
                        tipLoptice.GemType = GemTypeEnum.Regular;
                        sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor];
                    }
                    else if (tipLoptice.GemType == GemTypeEnum.Contagious)
                    {
                        // A contagious piece leaves the chain and is destroyed, without neighbour,
                        // jelly or collection effects.
                        if (!markedForDestroy)
                        {
                            InGameManager.brojLopticaKojeSeKrecu.Remove(this);
                        }
                        krecemSe = false;
                        lanacUspesan = false;
                        vecProverena = false;
                        redniBrojUlancu = -1;
                        markedForDestroy = true;
                        Destroy(gameObject);
                    }
                }
            }
        }
        // After the game ends, while no shuffle or restart runs, an idle non-jelly piece that
        // glavnaMatrica does not hold at its own cell is destroyed. waiter makes the check run
        // about once every 51 frames.
        if (!krecemSe && !_root_.shuffling && InGameManager.endOfGame && !_root_.restarting)
        {
            if (waiter > 50)
            {
                waiter = 0;
                if (tipLoptice.GemType != GemTypeEnum.Jelly && tipLoptice.GemType != GemTypeEnum.Jelly2)
                {
                    if (_root_.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y] != this)
                    {
                        Destroy(gameObject);
                    }
                }
            }
            waiter++;
        }
    }
    /// <summary>
    /// Finishes a teleport: the piece resumes at brzinaPada, polozajUmatrici jumps to the flipped
    /// waypoint, and the index moves past it, so Update heads for the waypoint after it.
    /// </summary>
    private void SetTeleport()
    {
        teleporting = false;
        brzinaKretanja = InGameManager.brzinaPada;
        this.polozajUmatrici = Path[currentPointOnPath++];
    }
    /// <summary>
    /// Raises the manager's proveriRupe flag.
    /// </summary>
    void Haha()
    {
        _root_.proveriRupe = true;
    }

    /// <summary>
    /// Darkens the piece to 30% grey when selected and restores white otherwise. Dead,
    /// FrozenKillerBomb, Frozen, Stone and DeadMoveThrough keep their colour.
    /// </summary>
    public void SelektujSe(bool selektuj)
    {
        if (tipLoptice.gemType != GemTypeEnum.Dead && tipLoptice.gemType != GemTypeEnum.FrozenKillerBomb &&
            tipLoptice.gemType != GemTypeEnum.Frozen && tipLoptice.gemType != GemTypeEnum.Stone && tipLoptice.GemType != GemTypeEnum.DeadMoveThrough)
        {
            if (selektuj)
            {
                sprtRenderer.color = new Color(0.3f, 0.3f, 0.3f, 1f);
            }
            else
            {
                sprtRenderer.color = Color.white;
            }
        }
    }
    /// <summary>
    /// Press on a piece: starts a drag when moves are allowed, the game is running and not
    /// finishing, and the piece is not contagious, IsStone, frozen or dead. The manager receives
    /// the first selection through selektujemLopticu with true.
    /// </summary>
    void MouseDownClick()
    {
        if (InGameManager.potezDozvoljen && !InGameManager.endOfGame && !_root_.readyToFinish)
        {
            if (tipLoptice.GemType != GemTypeEnum.Contagious && !tipLoptice.IsStone()
                && tipLoptice.GemType != GemTypeEnum.DeadMoveThrough && tipLoptice.GemType != GemTypeEnum.FrozenKillerBomb
                 && tipLoptice.GemType != GemTypeEnum.Frozen && tipLoptice.GemType != GemTypeEnum.Dead
                )
            {
                _root_.selektujemLopticu(polozajUmatrici, true);
                currentClick = polozajUmatrici;
                clickStarted = true;
                SelektujSe(true);
            }
        }
    }
    /// <summary>
    /// Drag onto another piece while the button is held. A Vector2.Distance of exactly 1 accepts
    /// only the four orthogonal neighbours; a diagonal is about 1.41. The target must pass the same
    /// kind checks, using IsLikeStone here. The manager then receives the second selection and the
    /// gesture ends.
    /// </summary>
    void MouseEnterClick()
    {
        if (UnityEngine.Input.GetMouseButton(0) && clickStarted && InGameManager.potezDozvoljen && !InGameManager.endOfGame && !_root_.readyToFinish && polozajUmatrici != currentClick)
        {
            if (tipLoptice.GemType != GemTypeEnum.Dead && tipLoptice.GemType != GemTypeEnum.Contagious && !tipLoptice.IsLikeStone()
                && tipLoptice.GemType != GemTypeEnum.FrozenKillerBomb && tipLoptice.GemType != GemTypeEnum.Frozen
                && tipLoptice.GemType != GemTypeEnum.DeadMoveThrough && Vector2.Distance(polozajUmatrici, currentClick) == 1)
            {
                _root_.selektujemLopticu(polozajUmatrici, false);
                clickStarted = false;
                currentClick = Vector2.one * -1;
            }
            else
            {
                // Otherwise the first piece is un-tinted and currentClick is reset. Later enters
                // fall into this branch again and only reset currentClick, because clickStarted
                // stays set until release.
                if (currentClick.x != -1)
                {
                    _root_.glavnaMatrica[(int)currentClick.x, (int)currentClick.y].SelektujSe(false);
                }
                currentClick = Vector2.one * -1;
            }
        }
    }
    /// <summary>
    /// Release: un-tints the pressed piece if the button comes up over it, and clears the gesture.
    /// </summary>
    void MouseUpClick()
    {
        if (currentClick == polozajUmatrici)
        {
            SelektujSe(false);
        }
        currentClick = Vector2.one * -1;
        clickStarted = false;
    }
    #region afarbaj


    /// <summary>
    /// Paints from a ready Gem, changing only the sprite and placement. Unlike OfarbajSe(int, int),
    /// it sets up no attachment, subscription or counter for rockets, bombs, chameleons or jumpers;
    /// those take the colour + 6 * kind sprite.
    /// </summary>
    public void OfarbajSe(Gem boja)
    {
        tipLoptice = boja;
        movable = tipLoptice.Movable();
        canDrop = tipLoptice.CanDrop();
        if (tipLoptice.GemType == GemTypeEnum.Stone)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
        }
        else if (tipLoptice.GemType == GemTypeEnum.Contagious)
        {
            tipLoptice.GemColor = GemColorEnum.Black;
            pointValue = 50;
            Invoke("PlayContagious", UnityEngine.Random.Range(0f, 0.3f));
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 3];
        }
        else if (tipLoptice.GemType == GemTypeEnum.DeadMoveThrough)
        {
            // Dead kinds are hidden, drawn at sorting order -2 and shifted by -0.1 in z.
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 9];
            sprtRenderer.enabled = false;
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sortingOrder = -2;
            myTransform.Translate(0, 0, -0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Dead)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 9];
            sprtRenderer.enabled = false;
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sortingOrder = -2;
            myTransform.Translate(0, 0, -0.1f);
        }
        else
        {
            sprtRenderer.sprite = _root_.Sprites[(int)boja.GemColor + (6 * ((int)boja.GemType))];
        }
    }
    /// <summary>
    /// Paints from a single int code that Gem.SetValue decodes. Jelly kinds use the manager's jelly
    /// sprites and are pushed back 0.1 in z.
    /// </summary>
    public void OfarbajSe(int boja)
    {
        tipLoptice = new Gem();
        tipLoptice.SetValue((int)boja);
        movable = tipLoptice.Movable();
        canDrop = tipLoptice.CanDrop();
        if (tipLoptice.GemType == GemTypeEnum.Stone)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
        }
        else if (tipLoptice.GemType == GemTypeEnum.Contagious)
        {
            pointValue = 50;
            Invoke("PlayContagious", UnityEngine.Random.Range(0f, 0.3f));
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 8];
        }
        else if (tipLoptice.GemType == GemTypeEnum.DeadMoveThrough)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sortingOrder = -2;
            myTransform.Translate(0, 0, -0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Dead)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sortingOrder = -2;
            myTransform.Translate(0, 0, -0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Jelly)
        {
            sprtRenderer.sprite = _root_.jelly;
            myTransform.Translate(0, 0, 0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Jelly2)
        {
            sprtRenderer.sprite = _root_.jelly2;
            myTransform.Translate(0, 0, 0.1f);
        }
        else
        {
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        }
    }

    /// <summary>
    /// Builds the Gem from colour and kind codes, sets movable and canDrop, then per kind picks the
    /// sprite and creates attachments and subscriptions. Stones get three sprites by strength, the
    /// ones BreakStone steps through. Striped and bomb kinds are finished by their overloads with x
    /// = 2, and SpecialSuper by switchToSpecial3. tipLoptice already holds the new kind when those
    /// run, so their teardown tests for an old kind find nothing.
    /// </summary>
    public void OfarbajSe(int boja, int tip)
    {
        tipLoptice = new Gem(boja, tip);
        movable = tipLoptice.Movable();
        canDrop = tipLoptice.CanDrop();
        if (tipLoptice.GemType == GemTypeEnum.Stone)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 7];
            tipLoptice.GemColor = GemColorEnum.Black;
        }
        else if (tipLoptice.GemType == GemTypeEnum.Stone2)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 6];
            tipLoptice.GemColor = GemColorEnum.Black;
        }
        else if (tipLoptice.GemType == GemTypeEnum.Stone3)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 5];
            tipLoptice.GemColor = GemColorEnum.Black;
        }
        else if (tipLoptice.GemType == GemTypeEnum.Contagious)
        {
            pointValue = 50;
            tipLoptice.GemColor = GemColorEnum.Black;
            Invoke("PlayContagious", UnityEngine.Random.Range(0f, 0.3f));
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 8];
        }
        else if (tipLoptice.GemType == GemTypeEnum.DeadMoveThrough)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            sprtRenderer.enabled = false;
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sortingOrder = -2;
            myTransform.Translate(0, 0, -0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            sprtRenderer.enabled = false;
            ((GameObject)Instantiate(_root_.rocketPrefab, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
            myTransform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = _root_.Sprites[(int)tipLoptice.GemColor + 30];
            // ActivateRocket subscribes the climb and sets rocketthisturn, so a freshly painted
            // rocket ignores the next end-of-move event.
            ActivateRocket();
        }
        else if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            ((GameObject)Instantiate(_root_.chameleonMarkPrefab, new Vector3(myTransform.position.x, myTransform.position.y, -1f), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor];
            ActivateChameleon();
        }
        else if (tipLoptice.GemType == GemTypeEnum.Dead)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            sprtRenderer.enabled = false;
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sortingOrder = -2;
            myTransform.Translate(0, 0, -0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.DropDown)
        {
            // Each painted drop-down piece moves one count from bringDownNumberToSpawn to
            // bringDownOnScreen.
            _root_.bringDownNumberToSpawn--;
            _root_.bringDownOnScreen++;
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            ((GameObject)Instantiate(_root_.dropDownAlien, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.enabled = false;
            myTransform.Translate(0, 0, -0.1f);

        }
        else if (tipLoptice.GemType == GemTypeEnum.Jumper)
        {
            ((GameObject)Instantiate(_root_.jumperPrefab, new Vector3(myTransform.position.x, myTransform.position.y, 20), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.enabled = false;
            myTransform.Translate(0, 0, -0.1f);
            // A jumper painted during a restart or after the game ends is ready to hop on the next
            // event; otherwise it sits out one.
            if (!_root_.restarting && !InGameManager.endOfGame)
            {
                jumpThisTurn = true;
            }
            InGameManager.EndOfMoveRocket += JumpOnNext;
        }
        else if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            switchToSpecialVertical(2);
        }
        else if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            switchToSpecialHorizontal(2);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Bomb)
        {
            Debug.Log("napravljenaBombaOfarbaj");
            switchToBomb(2);
        }
        else if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor];
            bombChild = (GameObject)Instantiate(_root_.killerBomb, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity);
            bombChild.transform.parent = myTransform.GetChild(0);
            // The label is written only if a countdown was already set; otherwise the prefab's own
            // text stays until ActivateBomb writes it.
            if (bombValue != -2)
            {
                myTransform.GetChild(0).GetChild(0).GetComponentInChildren<TextMesh>().text = bombValue.ToString();
            }
        }
        else if (tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
        {
            // Frozen killer bombs use the sprite at colour + 24, so colour 1 reads entry 25;
            // UnFreezeBomb later switches to Sprites[colour].
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + 24];
            bombChild = (GameObject)Instantiate(_root_.killerBomb, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity);
            bombChild.transform.parent = myTransform.GetChild(0);
            if (bombValue != -2)
            {
                myTransform.GetChild(0).GetChild(0).GetComponentInChildren<TextMesh>().text = bombValue.ToString();
            }
        }
        else if (tipLoptice.GemType == GemTypeEnum.SpecialSuper)
        {
            switchToSpecial3();
        }
        else if (tipLoptice.GemType == GemTypeEnum.MagicBreaker)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            tipLoptice.GemColor = GemColorEnum.Black;
        }
        else if (tipLoptice.GemType == GemTypeEnum.Jelly)
        {
            sprtRenderer.sprite = _root_.jelly;
            myTransform.Translate(0, 0, 0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Jelly2)
        {
            sprtRenderer.sprite = _root_.jelly2;
            myTransform.Translate(0, 0, 0.1f);
        }
        else
        {
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        }
    }

    /// <summary>
    /// Enum-typed version of the level-data painter, used by the refill.
    /// </summary>
    public void OfarbajSe(int boja, GemTypeEnum tip)
    {
        OfarbajSe(boja, (int)tip);
    }

    /// <summary>
    /// Works like OfarbajSe(int, int), with the kind taken from a string code; the jumper branch
    /// differs.
    /// </summary>
    public void OfarbajSe(int boja, string tip)
    {
        tipLoptice = new Gem(boja, tip);
        movable = tipLoptice.Movable();
        canDrop = tipLoptice.CanDrop();
        if (tipLoptice.GemType == GemTypeEnum.Stone)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 7];
            tipLoptice.GemColor = GemColorEnum.Black;
        }
        else if (tipLoptice.GemType == GemTypeEnum.Stone2)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 6];
            tipLoptice.GemColor = GemColorEnum.Black;
        }
        else if (tipLoptice.GemType == GemTypeEnum.Stone3)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 5];
            tipLoptice.GemColor = GemColorEnum.Black;
        }
        else if (tipLoptice.GemType == GemTypeEnum.Contagious)
        {
            pointValue = 50;
            tipLoptice.GemColor = GemColorEnum.Black;
            Invoke("PlayContagious", UnityEngine.Random.Range(0f, 0.3f));
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 8];
        }
        else if (tipLoptice.GemType == GemTypeEnum.DeadMoveThrough)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            sprtRenderer.enabled = false;
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sortingOrder = -2;
            myTransform.Translate(0, 0, -0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Rocket)
        {
            sprtRenderer.enabled = false;
            ((GameObject)Instantiate(_root_.rocketPrefab, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
            myTransform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = _root_.Sprites[(int)tipLoptice.GemColor + 30];
            ActivateRocket();
        }
        else if (tipLoptice.GemType == GemTypeEnum.Chameleon)
        {
            ((GameObject)Instantiate(_root_.chameleonMarkPrefab, new Vector3(myTransform.position.x, myTransform.position.y, -1f), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor];
            ActivateChameleon();
        }
        else if (tipLoptice.GemType == GemTypeEnum.Dead)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            sprtRenderer.enabled = false;
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.sortingOrder = -2;
            myTransform.Translate(0, 0, -0.1f);
        }
        else if (tipLoptice.GemType == GemTypeEnum.DropDown)
        {
            _root_.bringDownNumberToSpawn--;
            _root_.bringDownOnScreen++;
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            ((GameObject)Instantiate(_root_.dropDownAlien, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.enabled = false;
            myTransform.Translate(0, 0, -0.1f);

        }
        else if (tipLoptice.GemType == GemTypeEnum.Jumper)
        {
            // For a jumper, a tip other than "J" carries a goal index, which SetJumperColor turns
            // into the jumper's colour 0.2 s later.
            if (tip != "J")
            {
                StartCoroutine(SetJumperColor(tip));
            }
            ((GameObject)Instantiate(_root_.jumperPrefab, new Vector3(myTransform.position.x, myTransform.position.y, 20), Quaternion.identity)).transform.parent = myTransform.GetChild(0);
            tipLoptice.GemColor = GemColorEnum.Black;
            sprtRenderer.enabled = false;
            myTransform.Translate(0, 0, -0.1f);
            // Here jumpThisTurn is set unless a restart runs while the game is still on; the int
            // form requires neither a restart nor an ended game. With restarting and endOfGame
            // both true, this form sets the flag and the int form does not.
            if (!_root_.restarting || InGameManager.endOfGame)
            {
                jumpThisTurn = true;
            }
            InGameManager.EndOfMoveRocket += JumpOnNext;
        }
        else if (tipLoptice.GemType == GemTypeEnum.SpecialVertical)
        {
            switchToSpecialVertical(2);
        }
        else if (tipLoptice.GemType == GemTypeEnum.SpecialHorizontal)
        {
            switchToSpecialHorizontal(2);
        }
        else if (tipLoptice.GemType == GemTypeEnum.Bomb)
        {
            Debug.Log("napravljenaBombaOfarbaj");
            switchToBomb(2);
        }
        else if (tipLoptice.GemType == GemTypeEnum.KillerBomb)
        {
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor];
            bombChild = (GameObject)Instantiate(_root_.killerBomb, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity);
            bombChild.transform.parent = myTransform.GetChild(0);
            if (bombValue != -2)
            {
                myTransform.GetChild(0).GetChild(0).GetComponentInChildren<TextMesh>().text = bombValue.ToString();
            }
        }
        else if (tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
        {
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + 24];
            bombChild = (GameObject)Instantiate(_root_.killerBomb, new Vector3(myTransform.position.x, myTransform.position.y, 16), Quaternion.identity);
            bombChild.transform.parent = myTransform.GetChild(0);
            if (bombValue != -2)
            {
                myTransform.GetChild(0).GetChild(0).GetComponentInChildren<TextMesh>().text = bombValue.ToString();
            }
        }
        else if (tipLoptice.GemType == GemTypeEnum.SpecialSuper)
        {
            switchToSpecial3();
        }
        else if (tipLoptice.GemType == GemTypeEnum.MagicBreaker)
        {
            sprtRenderer.sprite = _root_.Sprites[_root_.Sprites.Length - 1];
            tipLoptice.GemColor = GemColorEnum.Black;
        }
        else
        {
            sprtRenderer.sprite = _root_.Sprites[(int)tipLoptice.GemColor + (6 * ((int)tipLoptice.GemType))];
        }
    }
    #endregion
}
