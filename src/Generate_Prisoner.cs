/*
 * Spawns a level's enemies from tagged marker objects, counts them, and tracks kills toward level
 * completion. Start reads the level from the manager, then SetEnemyCount gathers three marker
 * sets, writes the kill counter and starts one spawning chain per non-empty set. Each
 * EnemyKillCount call pulls nearby agents onto the hero and advances the counter. Once every
 * counted enemy is dead, it activates the level's EndPoint or the level 7, 9 or 10 objective, then
 * freezes time two seconds later; level 5 never completes here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class Generate_Prisoner : MonoBehaviour
{
    public Text EnemyCounterText;
    public GameObject Agent;
    public GameObject[] Enemies;
    public GameObject singleEnemy;
    public GameObject[] PrisPos;
    public GameObject[] MenPos;
    public GameObject[] FemalePos;
    public GameObject[] PolicePos;
    public GameObject EnemyHand;
    public GameObject EnemySword;
    public GameObject EnemyShuriken;
    public GameObject Boss;

    GameObject Police;
    GameObject GunPrisoner;

    public int prisonersCount = 0;
    public int DeadCount = 0;
    public int levelNumber = 0;

    private MyGameManager GM;
    private UIManager UIM;
    public AudioSource Laugh;
    void Awake()
    {

        // Both managers are looked up in Awake so they exist before Start reads GM.CurrentLevel.
        GM = GameObject.FindObjectOfType<MyGameManager>();
        UIM = GameObject.FindObjectOfType<UIManager>();



    }

    void Start()
    {

        levelNumber= GM.CurrentLevel;
        StartCoroutine(SetEnemyCount());


    }

    public void LevelFailed()
    {
        print("level failed from GP");
        UIM.ShowLevelFail();
    }

    public void SetEnemyTarget()
    {


        NavAgentMove[] agents = (NavAgentMove[])FindObjectsOfType(typeof(NavAgentMove));


         foreach(NavAgentMove agent in agents)
        {
            
           float dist= Vector3.Distance(GM.HERO[1].transform.position, agent.transform.position);

            // Every NavAgentMove within 25 units of HERO[1] gets it as FollowObject; farther
            // agents keep whatever target they had.
            if (dist < 25f)
            {
                agent.FollowObject = GM.HERO[1];
               
            }

            print("Distance:  " + dist);

        }

    }

    public void EnemyKillCount()
    {
        print("laugh sound");

        SetEnemyTarget();
        DeadCount++;
        // With six counted enemies, the third kill shows "3/6".
        EnemyCounterText.text = DeadCount + "/" + prisonersCount;
        print("Current Level " + GM.CurrentLevel + " Enemy Counter" + EnemyCounterText.text);
        // Equality means completion runs once, on the kill that makes the counts match; later
        // kills pass it by.
        if (DeadCount == prisonersCount && GM.CurrentLevel != 5)
        {
            print("All Enemies Killed");

            // Levels is indexed from zero, so level 3 uses Levels[2]; level 10 skips this and gets
            // the helicopter instead.
            if (GM.Levels[GM.CurrentLevel - 1].transform.FindChild("EndPoint") && GM.CurrentLevel != 10)
            {
                print("Found EndPOint");
                GM.Levels[GM.CurrentLevel - 1].transform.FindChild("EndPoint").gameObject.SetActive(true);

            }

            // Levels 7 and 9 also enable ChangeCar on the first city car and show a driving hint
            // with the HUD canvas hidden.
            if (GM.CurrentLevel == 9 || GM.CurrentLevel == 7)
            {
                GM.Levels[GM.CurrentLevel - 1].transform.FindChild("EndPoint").gameObject.SetActive(true);
                GM.CityCars[0].transform.FindChild("ChangeCar").gameObject.SetActive(true);
                GM.HintPanel.SetActive(true);
                GM.HintText.text = " Get Car and Drive to Safe Place!";
                UIM.TurnOnOffCanvas(false);
                StartCoroutine(StopTime());

                print("Found SwitchtoCar");
            }

            if (GM.CurrentLevel == 10)
            {
                GM.Helicopter.SetActive(true);
                print("Level 10 Helicopter on");
                GM.HintPanel.SetActive(true);
                GM.HintText.text = "Destroy  Police Helicopter!";
                GM.HeliPlayerCube.SetActive(true);
                StartCoroutine(StopTime());
            }

        }

        print("EnemyKillCount called");

    }

    IEnumerator StopTime()
    {
        // Waits two seconds of scaled time, then sets timeScale to 0, which stops all scaled-time
        // updates.
        yield return new WaitForSeconds(2f);

        Time.timeScale = 0f;

    }





    int TotalPositions = 0;
    int TotalEnemies = 0;
    IEnumerator SetEnemyCount()
    {
		yield return new WaitForSeconds (0f);



        PrisPos = GameObject.FindGameObjectsWithTag("EnemyHand");

        // If no EnemySword-tagged objects exist, MenPos keeps its Inspector-assigned array, and
        // its length still counts toward the total.
        if (GameObject.FindGameObjectsWithTag("EnemySword").Length > 0)
        {
            MenPos = GameObject.FindGameObjectsWithTag("EnemySword");
        }
		
			FemalePos = GameObject.FindGameObjectsWithTag("EnemyHand2");

        // The total is fixed here and never recounted: 4 hand, 2 sword and 1 boss markers give a
        // kill target of 7.
        TotalEnemies = MenPos.Length + FemalePos.Length + PrisPos.Length;

        print("Total number of enemies :" + TotalEnemies);

        prisonersCount = TotalEnemies;

        EnemyCounterText.text = DeadCount + "/" + prisonersCount;
        print(prisonersCount + "/" + DeadCount);


        // Each non-empty set gets its own chain, so the three sets spawn side by side.
        if (PrisPos.Length > 0)
        {
            print(PrisPos + " / Prispos");
            StartCoroutine(AssignPos(0));
        }

        if (MenPos.Length > 0)
        {
            print(MenPos + " / Men Positions");
            StartCoroutine(AssignMenPosition(0));
        }


        if (FemalePos.Length > 0)
        {
            print(FemalePos + " / BOss Positions");
            StartCoroutine(AssignFemalePosition(0));
        }

    }



    /// <summary>
    /// Each call waits at least one frame, spawns EnemyHand at marker i with its pose, then starts
    /// a call for i+1 until the array ends; three markers take three frames.
    /// </summary>
    IEnumerator AssignPos(int i)
    {
        yield return new WaitForSeconds(0f);

        Instantiate(EnemyHand, PrisPos[i].transform.position, PrisPos[i].transform.rotation);


        i++;
        if (i < PrisPos.Length)
        {
            StartCoroutine(AssignPos(i));
        }
    }

  
    /// <summary>
    /// Same chain as AssignPos, spawning EnemySword at each MenPos marker.
    /// </summary>
    IEnumerator AssignMenPosition(int i)
    {
        yield return new WaitForSeconds(0f);

        Instantiate(EnemySword, MenPos[i].transform.position, MenPos[i].transform.rotation);


        i++;
        if (i < MenPos.Length)
        {
            StartCoroutine(AssignMenPosition(i));
        }
    }

    /// <summary>
    /// Same chain again; markers tagged EnemyHand2 receive the Boss prefab.
    /// </summary>
    IEnumerator AssignFemalePosition(int i)
    {
        yield return new WaitForSeconds(0f);

        Instantiate(Boss, FemalePos[i].transform.position, FemalePos[i].transform.rotation);


        i++;
        if (i < FemalePos.Length)
        {
            StartCoroutine(AssignFemalePosition(i));
        }


    }

}
