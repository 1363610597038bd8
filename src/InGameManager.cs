using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public partial class InGameManager : MonoBehaviour
{
    #region #endregion VARS
    public static int levelInRow = 0;   // koliko smo levela presli u nizu bez back dugmeta

    public static int LoadWorld = 9;
    public static int LoadLevel = 8;
    public static int startStars = -1;   //broj zvezdica koje dobijamo za zavrsen nivo. Kako je id animacije postavljen
    //na startStars, zato je default -1, da se za nepopunjen nivo u ispisu dobije poruka fejla. 
    public static bool NextLevel = false;
    public static int animacija = 0;
    public static int score = 0;

    public static int startMoves = 50;   //da li postavimo poteze koliko mozemo odigrati.
    public static int movesSoFar = 50;   //koliko je do sad odigrao
    public static int startSeconds = 500; //da li postavim vreme za level koje trenutno igra igrac
    public static int secondsSoFar = 500;
    public static bool killBomb = false;   //provera da li je aktivirana bomba na tabli

    public bool readyToFinish;      //kako u jednom momentu moze mnogo da se poziva zavrsetak igre
    //stavio sam da se pozove samo jednom. Da li je u jednom momentu pozivam

    public static bool readyToFall = true;    //da li ceka da se uradi provera
    public static bool destroyAgain = false;   //da se proveri opet da se upere oni braon.
    private static Vector2 selektovanaLoptica = new Vector2(-1f, -1f);
    public static bool paused = false;
    public static bool endOfGame = false;
    public static int firstRow = 5;
    public int jumping;
    public Sprite[] ikoneZaMisije;

    [HideInInspector]
    public Dictionary<string, TeleporterClass> teleporteri;
    public List<GemScript> hlpBrojLoop;

    //Setting powers
    private bool kupovinaSrca = false;
    // stvari za puljenje level target-a
    public GameObject jellyPunjenje;
    public GameObject collectPunjenje;
    public GameObject bringDownPunjenje;
    public GameObject poeniPunjenje;
    public GameObject balance;
    public GameObject dig;

    #region In App 
    private bool inAppOut;
    #endregion

    //Buttons for specials u 1 level japa
    public Sprite killActiveSprite;
    public Sprite killUnactiveSprite;
    public Sprite makeActiveSprite;
    public Sprite makeUnactiveSprite;
    public Sprite shuffleActiveSprite;
    public Sprite shuffleUnactiveSprite;
    public GameObject HolderKill;
    public GameObject HolderMake;
    public GameObject HolderShuffle;

    //Tutorial Variables
    private bool tutorijalActive = false;
    private bool tutorijalOnThisLevel = false;

    public Sprite Zvezde3;
    #region BOMB AND ROCKET
    private float bombDropRate;   //vreme izmedju pojavljivanja dve uzastopne bombe

    private bool rocketEndMove;     //kada se zaustavi rocket

    private float rocketRate;

    private float chameleonRate;

    public int bombOnScreen;      //broj bombi koje smo izbacili na tablu
    public int rocketOnScreen;    //1 ako je na slobodnom mestu trenutno ispucana raketa
    #endregion  
    // za kill switch
    private bool setRocket;         //iskoristicu da se u petlji svake vrste ispuca po jedna raketa

    public Vector2[] rocketPositions;   //pamtimo gde su susfrljeni kandi za ispucti rocket

    #region Bomb And Rocket Powerup
    private int bombDefault;       //ovde se smesti 0 ili 1 koliko je bombi na tabli vec

    private float verovatnocaPadanja;   //koliko je verovano da ce se pojavit bomba. Kupljenje bombe povecava 
    #endregion

    public int numberOfSpecial; //procena broja specijala
    private bool outOfLives = false;
    private float startPomeraj = 0;         // u odnosu na koliko startseconds da se pomeri

    public GameObject malecakBroji;

    public bool proveriRupe;   // da se proveri da nisu pocele da se pojavljuju rupe

    public int startJelly;

    private bool killSwitch;
    private bool killSwitchDrag;
    private bool makeSpecialDrag;
    private bool shuffleDrag;
    private float killSwitchStart = 3.387394F;
    private float makeSpecialStart = 6.693573F;
    private float shuffleStart = 0.104497f;

    public GameTypes[] tipNivoa;

    public GameObject znakZaDrop;

    private int pointsInTurn;         //poeni coliko smo osvojili u jednom potezu

    public GameObject SpecialAnimation;   // animacija bombi i raketa pri pucanju

    private Transform iviceDonjeParent;          //za frozen candy
    public static GemColorEnum destroyedBoja;  //da znamo koja boja je destroyed

    public GameObject ScoreText;

    public int brojVrsta = 20;       //ovo nema veze sa brojem vrsta i kolona na prikazanoj game table
    public int brojKolona = 25;

    public GemScript[,] glavnaMatrica;

    public GemScript[,] jellyMatrica;

    public int brojRazlBoja = 6;

    public int potrebanBrZaLanac = 3;

    public GameObject dropDownAlien;

    private int maxBalanceGap = 10;             // maksimalna razlika u broju opalih u jednoj vrsti

    //Prefabs for Special types
    public GameObject jumperPrefab;
    public GameObject rocketPrefab;
    public GameObject killerBomb;
    public GameObject lopticaObjekat;

    private int comboMultiplier = 1;        //da li je u kombinaciji jednog poteza

    //values that are euqal for all game types
    #region Difficulty-level variables
    [HideInInspector]
    private float levelScoreCap = 200f;

    #region Moves and falling rate
    public static float brzinaPada;
    public static float brzinaRokade;
    #endregion
    #endregion

    #region LOP
    static Vector2[] pomereneLoptice;   //zapisuje koje su sve loptice pomerane tokom jednog rastavljanja loptica

    static int brojPomerenihLoptica;     //broj loptica koje su pomerene
    static int duzinaLanca;               // duzina lanca koji je napravljen od loptica u nizu
    static int brojGrananja = 0;
    public static List<GemScript> brojLopticaKojeSeKrecu;   //almost smo brojPomerenihLoptica, jer je za neki da se nije pomerio...
    #region  vars for finding Lances
    private static bool pronadjenLanac;  //ukoliko je pronadjen lanac
    public bool proveriLance;
    private bool proveriLanceSmall;
    #endregion
    #endregion

    // Da li polje u koje se slaze loptica ima prirodan oblik
    public static bool potezDozvoljen;
    private Vector2 objectToCheck1;  //za poeni
    private bool killedByLoop;

    private Vector2 objectToCheck2;  //za jelly

    private Transform lopticeHolder; //holder za sve loptice, da se podvuku pod pozadinu

    public Sprite soundOnSprite, soundOffSprite;
    public Sprite musicOnSprite, musicOffSprite;

    public static int whatMusic = 2; //0 - there is no music, 1s gameIn music, 2 = start music

    public int proveraLanaca;
    private int[] overTable;

    private TextMesh timeSoFar1;
    private TextMesh timeSoFar2;
    private TextMesh timeSoFar3;
    private TextMesh timeSoFar4;

    public Sprite[] Sprites;   //slicice koje mogu biti u igri
    public Sprite jelly;      //slika jelly
    public Sprite jelly2;
    #region BOMB AND ROCKET STUFF 

    public ParticleSystem bljesak;
    public ParticleSystem bljesakCrnaUbija;
    public ParticleSystem bljesakSpecijalna;
    public ParticleSystem bljesakBomba;
    public ParticleSystem bljesakPoeni;
    public ParticleSystem bljesakKamenPuca;

    public ParticleSystem bljesakHorizontalna1;
    public ParticleSystem bljesakHorizontalna2;
    public ParticleSystem bljesakHorizontalna3;

    public ParticleSystem bljesakVertikalna1;
    public ParticleSystem bljesakVertikalna2;
    public ParticleSystem bljesakVertikalna3;

    public Sprite[] comboSprites;
    #endregion

    public CandyForCollecting[] collectCandyRegular;
    public CandyForCollecting[] collectCandyRocket;
    public CandyForCollecting[] collectCandy;
    public CandyForCollecting[] collectCandy2;
    private string[] collectPartBalance, collectPartRegular, rocketPart;

    public int totalCollect;      // za objective je ukupan broj preostalih skupljenja, tacnije sabrani ostakli collect objectives

    private int totalSoFar;         // koliko je sabrano do sad skupljanja

    private SpriteRenderer comboSpriteRenderer;

    private Animator listicZaPoteze;      // povecava se broj odigranih poteza

    private Animator maleckiAlien;          //kada kupi u prodavnici alient se upali za drop

    public GameObject pauzaHolder;

    public GameObject loadingStuff;

    public GameObject donjaIvice;

    public List<Vector3> pozicijeZaKamenPartikle;

    Coroutine korutinaKamen;

    bool isCorutineRunning = false;

    bool onece;

    #region SHUFFLE
    List<GemScript> listaZaShuffle;  

    List<Vector2> pozicijeZaShuffle;
    public bool shuffling;

    private bool checkForMoves;

    #endregion
    private bool firsClick;

    private bool onlyOnce;
    private float previousLoptice;
    private float previousBomb;
    private float reapeat;
    private float reapeatB;
    private float idle;

    //BringDown Variables
    public int bringDownNumber;
    public int startBringDown;
    public int bringDownNumberToSpawn;
    public int bringFromPrevious;
    public int bringDownOnScreen;

    public GameObject intro2;
    public int[] bringDownStartPos;
    public int[] bringDownEndPos;
    #region Sounds 
    public AudioSource soundConnect3Combo1;
    public AudioSource soundConnect3Combo1v2;
    public AudioSource soundConnect3Combo2;
    public AudioSource soundConnect3Combo3;
    public AudioSource soundConnect3Combo4;
    public AudioSource soundConnect3Combo5;
    public AudioSource soundDestroyBomb;
    public AudioSource soundDestroyFrozen;
    public AudioSource soundDestroyInfected;
    public AudioSource soundDestroyStone;
    public AudioSource soundDestroyStriped;
    public AudioSource soundDestroySuper;
    public AudioSource soundExcellent;
    public AudioSource soundBombAndBomb;
    public AudioSource soundBombAndSuper;
    public AudioSource soundStripedAndBomb;
    public AudioSource soundStripedAndStriped;
    public AudioSource soundStripedAndSuper;
    public AudioSource soundSuperAndSuper;
    public AudioSource soundMakeBomb;
    public AudioSource soundMakeInfected;
    public AudioSource soundMakeStriped;
    public AudioSource soundMakeSuper;
    public AudioSource soundMarvellous;
    public AudioSource soundReplaceWrong;
    public AudioSource soundSweet;
    public AudioSource soundTerrific;
    public AudioSource soundLoadingOdlazi;
    public AudioSource soundLoading;
    #endregion
    public bool win;

    public GameObject chameleonMarkPrefab;

    private int digLevel = 0;       //koliko polja ima za iskopati
    private int currentDigLevel;  //koliko polja je iskopano, top level
    private bool animatingMovement;        //da se sacekaju animacije na se ne preklapaju
    private bool rotateDeadDig;   //rotira dik kada bude zeleo da se mrdne

    private bool vagicaFail;    //da se podigne ikonica balance

    private bool switchV;

    #region Effects 
    public Material jellyMaterial, ballanceMaterial, collectMaterial, rocketMaterial, bringMaterial, genericFontMaterial;
    #endregion

    #region Balance Variables
    private bool isBalanceRunning;

    private GameObject balanceAnim;

    private GameObject busilicaAnim;
    #endregion
    // za animiranje alien-a
    bool waitForNext;

    #region Lopovi
    public GameObject Lopov;
    public GameObject Lopov2;
    public GameObject Lopov3;
    public GameObject Lopov4;
    public GameObject Lopov5;
    public GameObject Lopov6;
    public GameObject dim;
    public GameObject dim2;
    #endregion

    public bool endRocketGame = false;

    #region RocketAnimation
    Vector2 animirana1 = Vector2.one * -1;
    Vector2 animirana2 = Vector2.one * -1;

    float targetTime = 0.5f;
    #endregion

    private bool animiranjeDoKraja;
    private int toAdd = 5;

    private bool pustiPrase;

    private bool shuffleInThisMove = false;

    private float idleStart;
    private int numberOfMissions = 1;

    private bool oneMove;
    private bool skipOnce;

    private bool movingUp;

    private Vector3 pozitionOutside = new Vector3(4f, -1.65f, 0f);

    #region kam
    public string[] digPrefabs;

    public int digRepetition;
    public ParticleSystem bljesakKameleon;
    #endregion
    #region tutorijal
    //Tutorijal v2: 
    private List<List<Vector2>> _teleportList = null;

    private int tutorijalNededOverride = 0;

    public Material tutorialMaterijal;

    public GameObject tutorijalHolder;


    #endregion

    #region lowP

    private bool lowEndTP;
    private List<Vector2> lowEndList;

    private GameObject zapamcenKlik;
    #endregion
    #region  EVENTS

    public static event System.EventHandler EndOfMove;

    public static event System.EventHandler EndOfMoveRocket;
    #endregion

    #region LIST SPECIAL
    private int popuniTabluBezPoteza;

    private bool everyOther;

    private bool rocketTurnHelper;

    private float speedUpRocket;

    private int toRememberShuffle;

    #endregion

    #region restarting
    public bool restarting;

    private float shufflingStart;
    #endregion

    #region DestroyAgainAndBombs
    public bool destroyBombAgain;     //aktivira se kada je posle ubijanja bombe ostalo braon
    private int aktivneBombe;
    Vector2 wherebomb;

    public static List<GameObject> destroyBombAgainList;     //lista svih bombi koje su mozda destroyed
    private int totalJelly;

    private bool destroyedContagious;
    private bool foundContagious;
    #endregion

    private GameObject clickedOn;   //da zapamti na koji je dugme kliknuo kako ne bi ponovo izvrsavao isti efekat ako vec radi

    private Vector3 scaleSave = Vector3.zero;

    #region  Static Vars
    private static Dictionary<string, int> dy;
    private static Dictionary<string, int> dz;
    private static Dictionary<string, int> ea;
    private string cheatString = string.Empty;
    #endregion
    #endregion

    #region functions

    #region Setting Animations
    private void SetUpMissionText()
    {

        // One slot per mission plus slot 0 for the plain text font; a quad tag with material=N
        // picks mats[N], so mission i uses slot i + 1.
        Material[] mats = new Material[numberOfMissions + 1];
        mats[0] = genericFontMaterial;

        //set font styles for malo cudni jezici

        if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
        {
            // Slot 0 is the default text font; for languages listed in badLanguages it is swapped
            // for the fallback font's material.
            mats[0] = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        }
        // Checked after badLanguages, so a language present in both lists ends up with the Korean
        // font material.
        if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
        {
            mats[0] = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        }

        //-------------------------------------------

        for (int i = 0; i < numberOfMissions; i++)
        {
            // Each mission type maps to its own icon material; a type matched by none of these
            // checks leaves its slot null.
            if (tipNivoa[i] == GameTypes.BringDownTime || tipNivoa[i] == GameTypes.BringDownTurns)
            { mats[i + 1] = bringMaterial; }

            if (tipNivoa[i] == GameTypes.JellyTime || tipNivoa[i] == GameTypes.JellyTurns)
            { mats[i + 1] = jellyMaterial; }

            if (tipNivoa[i] == GameTypes.CollectTime || tipNivoa[i] == GameTypes.CollectTurns)
            { mats[i + 1] = collectMaterial; }

            if (tipNivoa[i] == GameTypes.BalanceTime || tipNivoa[i] == GameTypes.BalanceTurns)
            { mats[i + 1] = ballanceMaterial; }

            if (tipNivoa[i] == GameTypes.RocketTime || tipNivoa[i] == GameTypes.RocketTurns)
            { mats[i + 1] = rocketMaterial; }

            // Points missions draw no quad, so their slot only needs the same text font as slot 0,
            // with the same language overrides.
            if (tipNivoa[i] == GameTypes.PointsTime || tipNivoa[i] == GameTypes.PointsTurns)
            {
                mats[i + 1] = genericFontMaterial;
                if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
                {
                    mats[i + 1] = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                }

                if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
                {
                    mats[i + 1] = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                }
            }
            // Dig missions also show only numbers, so they get the text font rather than an icon
            // material.
            if (tipNivoa[i] == GameTypes.DigTime || tipNivoa[i] == GameTypes.DigTurns)
            {
                mats[i + 1] = genericFontMaterial;
                if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
                {
                    mats[i + 1] = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                }

                if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
                {
                    mats[i + 1] = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                }
            }
        }
        // The whole array is assigned at once; assigning materials on a Renderer sets an array, so
        // changing mats afterwards has no effect until it is assigned again.
        timeSoFar1.gameObject.GetComponent<Renderer>().materials = mats;
    }


    /// <summary>
    /// Runs the jump tutorial only the first time; the PlayerPrefs key is set before the handler
    /// runs, so it never shows again even if the handler is interrupted.
    /// </summary>
    private void JumperTutorial()
    {
        if (!PlayerPrefs.HasKey("tutorijalJump"))
        {
            tutorijalNededOverride = 5;
            PlayerPrefs.SetInt("tutorijalJump", 1);
            TutorialHandler2();
        }
    }

    /// <summary>
    /// Rebuilds the mission line from the current counters; with a time mission it also adds the
    /// countdown, so it has to be called again whenever a counter or secondsSoFar changes.
    /// </summary>
    private void SetMissionText()
    {
        // On a tutorial level the tutorial text replaces the mission goals and the timer
        // completely.
        if (tutorijalOnThisLevel)
        {
            timeSoFar1.text = LanguageManager.tutorialText;
            timeSoFar1.AdjustFontSize(false, false, true, true);
            Debug.Log("OCUUUUUUUUUUUU");
            return;
        }
        StringBuilder sb = new StringBuilder();
        // currentRow is counted but never read here; currentNumber measures how full the current
        // line is, and a line break is added when it reaches the limit.
        int currentRow = 0;
        int currentNumber = 0;

        bool time = false;

        //Izpisivanje tipova misija.
        //Obracanje se tipu misije, i dodaje se u sb (stringbuilder) odgovarajuci string reprezentujuci tip misije
        //i izapravke se brojevi tipa misija (num ili pts) i pratece slike.

        for (int i = 0; i < numberOfMissions; i++)
        {

            if (tipNivoa[i] == GameTypes.PointsTurns || tipNivoa[i] == GameTypes.PointsTime)
            {
                // A points goal takes a line by itself: adding 4 always goes past 3, so a break is
                // written before the score, and since 4 >= 3 another break follows it.
                currentNumber += 4;
                if (currentNumber > 3)
                {
                    currentNumber = 4;
                    sb.Append("\n");
                    currentRow++;
                }

                // The value shown is levelScoreCap, not the current score; a float of 200 prints
                // as "200".
                sb.Append(levelScoreCap.ToString());
                if (currentNumber >= 3)
                {
                    currentNumber = 0;
                    sb.Append("\n");
                    currentRow++;
                }
            }


            if (tipNivoa[i] == GameTypes.BringDownTime || tipNivoa[i] == GameTypes.BringDownTurns)
            {
                // The quad's material index i + 1 matches the slot set for this mission in
                // SetUpMissionText.
                sb.Append(bringDownNumber.ToString())
                    .Append("<quad material=" + (i + 1) + " size=60 x=0 y=0 width=1 height=1 />");

                currentNumber += 2;
                if (currentNumber >= 4)
                {
                    currentNumber = 0;
                    sb.Append("\n");
                    currentRow++;
                }
            }

            if (tipNivoa[i] == GameTypes.JellyTime || tipNivoa[i] == GameTypes.JellyTurns)
            {
                // For jelly the remaining count is totalJelly, and the icon is cut from a fixed
                // area of its material's texture (offset 0.7, size 0.33).
                sb.Append(totalJelly.ToString())
                    .Append("<quad material=" + (i + 1) + " size=60 x=0.7 y=0.7 width=0.33 height=0.33 />");

                currentNumber += 2;
                if (currentNumber >= 4)
                {
                    currentNumber = 0;
                    sb.Append("\n");
                    currentRow++;
                }
            }

            if (tipNivoa[i] == GameTypes.RocketTime || tipNivoa[i] == GameTypes.RocketTurns)
            {
                // Only the first entry of collectCandyRocket is shown; the array must have at
                // least one element, or this throws.
                sb.Append(collectCandyRocket[0].number.ToString())
                   .Append("<quad material=" + (i + 1) + " size=60 x=" + ColorNumbersX(collectCandyRocket[0].boja, collectCandyRocket[0].tip) + " y=" + ColorNumbersY(collectCandyRocket[0].boja, collectCandyRocket[0].tip) + " width=" + ColorNumbersWidth(collectCandyRocket[0].boja, collectCandyRocket[0].tip) + " height=" + ColorNumbersHeight(collectCandyRocket[0].boja, collectCandyRocket[0].tip) + " /> ");

                currentNumber += 2;
                if (currentNumber >= 4)
                {
                    currentNumber = 0;
                    sb.Append("\n");
                    currentRow++;
                }
            }


            if (tipNivoa[i] == GameTypes.DigTime || tipNivoa[i] == GameTypes.DigTurns)
            {
                // Shows remaining over total: with digLevel 10 and currentDigLevel 3 it reads
                // "7/10".
                sb.Append((digLevel - currentDigLevel).ToString()).Append("/").Append(digLevel);

                // Dig text counts as 3 units, so one more item of 2 or more fills the line.
                currentNumber += 3;
                if (currentNumber >= 4)
                {
                    currentNumber = 0;
                    sb.Append("\n");
                    currentRow++;
                }
            }

            if (tipNivoa[i] == GameTypes.CollectTime || tipNivoa[i] == GameTypes.CollectTurns)
            {
                // Each collect target adds 2 units, and here the limit is 3, so every second
                // target starts a new line: with 5 targets the rows hold 2, 2 and 1.
                for (int j = 0; j < collectCandyRegular.Length; j++)
                {
                    sb.Append(collectCandyRegular[j].number.ToString())
                        .Append("<quad material=" + (i + 1) + " size=60 x=" + ColorNumbersX(collectCandyRegular[j].boja, collectCandyRegular[j].tip) + " y=" + ColorNumbersY(collectCandyRegular[j].boja, collectCandyRegular[j].tip) + " width=" + ColorNumbersWidth(collectCandyRegular[j].boja, collectCandyRegular[j].tip) + " height=" + ColorNumbersHeight(collectCandyRegular[j].boja, collectCandyRegular[j].tip) + "/> ");

                    currentNumber += 2;
                    if (currentNumber >= 3)
                    {
                        currentNumber = 0;
                        sb.Append("\n");
                        currentRow++;
                    }
                }

                // This check comes after the loop, and by then the loop has already reset any line
                // at 3 or more, so it only matters if the loop did not run.
                if (currentNumber >= 3)
                {
                    currentNumber = 0;
                    sb.Append("\n");
                    currentRow++;
                }
            }

            if (tipNivoa[i] == GameTypes.BalanceTime || tipNivoa[i] == GameTypes.BalanceTurns)
            {
                // With more than one mission the balance group is marked off by "|" on each side.
                if (numberOfMissions > 1) sb.Append("|");
                for (int j = 0; j < collectCandy.Length; j++)
                {
                    sb.Append(collectCandy[j].number.ToString())
                        .Append("<quad material=" + (i + 1) + " size=60 x=" + ColorNumbersX(collectCandy[j].boja, collectCandy[j].tip) + " y=" + ColorNumbersY(collectCandy[j].boja, collectCandy[j].tip) + " width=" + ColorNumbersWidth(collectCandy[j].boja, collectCandy[j].tip) + " height=" + ColorNumbersHeight(collectCandy[j].boja, collectCandy[j].tip) + "/>");

                    currentNumber += 2;
                }
                if (numberOfMissions > 1) sb.Append("|");
                if (currentNumber >= 4)
                {
                    currentNumber = 0;
                    sb.Append("\n");
                    currentRow++;
                }

                // The "/" separates the first balance side (collectCandy) from the second
                // (collectCandy2).
                sb.Append("/");
                if (numberOfMissions > 1) sb.Append("|");
                for (int j = 0; j < collectCandy2.Length; j++)
                {
                    sb.Append(collectCandy2[j].number.ToString())
                        .Append("<quad material=" + (i + 1) + " size=60 x=" + ColorNumbersX(collectCandy2[j].boja, collectCandy2[j].tip) + " y=" + ColorNumbersY(collectCandy2[j].boja, collectCandy2[j].tip) + " width=" + ColorNumbersWidth(collectCandy2[j].boja, collectCandy2[j].tip) + " height=" + ColorNumbersHeight(collectCandy2[j].boja, collectCandy2[j].tip) + "/>");

                    // Here currentNumber is set to 2, not increased, so the second side never
                    // reaches the limit of 4 by itself.
                    currentNumber = 2;
                }

                if (numberOfMissions > 1) sb.Append("|");

                if (currentNumber >= 4)
                {
                    currentNumber = 0;
                    sb.Append("\n");
                    currentRow++;
                }


            }
            // Every mission adds one row no matter its type; the row count is only a tally and
            // does not change the text.
            currentRow++;
            // If any mission is a time mission, one countdown goes below all the goals.
            if (IsTimeMission())
            {
                time = true;
            }

        }
        if (time)
        {
            // A 95-second count splits into 1 minute and 35 seconds, printed as "01:35".
            int minutes = secondsSoFar / 60;
            int seconds = secondsSoFar % 60;
            // Minutes are padded to two digits; at 100 minutes or more the text simply gets
            // longer.
            if (minutes < 10)
            {
                sb.Append("\n").Append("0").Append(minutes);
            }
            else
            {
                sb.Append("\n").Append(minutes);
            }

            currentRow++;
            currentNumber++;
            currentNumber++;
            if (seconds < 10)
            {
                sb.Append(":").Append("0").Append(seconds);
            }

            else
            {
                sb.Append(":").Append(seconds);
            }
            currentNumber++;
            currentNumber++;
        }
        // Trim removes the trailing newline left by the last break, so no blank line ends up under
        // the text.
        timeSoFar1.text = sb.ToString().Trim();
        timeSoFar1.AdjustFontSize(false, false, true, true);
    }
    #endregion

    //Pomocna funkcija koja proverava da da tip nivoa sadrzi neki od datih tipova misija
    public bool LevelTypeContains(GameTypes tip)
    {
        // Looks only at the first numberOfMissions entries, and stops early if tipNivoa is shorter
        // instead of going past its end.
        for (int i = 0; i < numberOfMissions; i++)
        {
            if (i >= tipNivoa.Length)
            {
                return false;
            }
            if (tipNivoa[i] == tip)
                return true;
        }
        return false;
    }

    #region POWER UPS
    /// <summary>
    /// Counts SpecialSuper pieces not yet marked for destroy; a piece about to be removed counts as
    /// gone, so the button can turn on in the same move.
    /// </summary>
    public void CheckMake()
    {
        //proveri da li u tabli ima barem jedna make loptica
        int makeCount = 0;
        // The first index is the column and the second the row, so glavnaMatrica must be at least
        // brojKolona by brojVrsta.
        for (int i = 0; i < brojKolona; i++)
        {
            for (int j = 0; j < brojVrsta; j++)
            {
                if (glavnaMatrica[i, j] != null && !glavnaMatrica[i, j].markedForDestroy && glavnaMatrica[i, j].tipLoptice.gemType == GemTypeEnum.SpecialSuper)
                {
                    makeCount++;
                }
            }
        }
        // Stored before EnableMake is called, because EnableMake reads numberOfSpecial again.
        numberOfSpecial = makeCount;
        if (makeCount == 0) EnableMake();
        else DisableMake();

    }
    public void EnableMake()
    {
        // Does nothing while a special piece is on the board or when the holder is hidden, so it
        // is safe to call at any time.
        if (numberOfSpecial <= 0 && HolderMake.activeSelf == true)
        {
            HolderMake.transform.GetChild(0).SpriteRenderer().sprite = makeActiveSprite;
            HolderMake.transform.GetChild(0).GetComponent<Collider>().enabled = true;
        }
    }
    public void DisableMake()
    {
        // Turning off the collider as well as changing the sprite stops clicks, not just the
        // highlight.
        if (HolderMake.activeSelf == true)
        {
            HolderMake.transform.GetChild(0).SpriteRenderer().sprite = makeUnactiveSprite;
            HolderMake.transform.GetChild(0).GetComponent<Collider>().enabled = false;

        }
    }
    #endregion
    #endregion
}
