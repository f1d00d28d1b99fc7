/*
 * Runs the game loop: while gaming it advances the clock and difficulty level, spawns three
 * prefabs on separate timers and refreshes the HUD; otherwise it shows the game-over panel and
 * waits for R to restart. score and life are static so pickups change them through lose, getlife
 * and gain without a reference to this component. The best score is loaded from PlayerPrefs in
 * Awake and saved in gameover when beaten.
 */
using UnityEngine;
using TMPro;

public class system : MonoBehaviour
{
    //记录玩家得分
    public static int score;
    public static int life=5;
    public static int bestscore;
    public TMP_Text s;
    public TMP_Text g;
    public TMP_Text l;
    public TMP_Text b;
    public TMP_Text t;


    //关于游戏开始
    public bool gaming;
    public GameObject g1;  //三个要生成的go
    public GameObject g2;
    public GameObject g3;
    public GameObject overtab;

    //关于生成物体的情况参数
    public GameObject z1;  //生成位置
    public GameObject z2;
    public float dropspeed;
    public float speedchange;
    
    
    public float time;
    public float gap;   //等级切换间隔
    public float gap2;

    float left;  //生成位置
    float right;
    float top;
    float depth;


    public int level;
    public float cd1;  //物体生成间隔
    public float cd2;
    public float cd3;
    public float cd11;
    public float cd22;
    public float cd33;

    public float js1;   //计时器
    public float js2;
    public float js3;

    public float timenow;

    private void Awake()
    {
        left = z1.transform.position.x;
        right = z2.transform.position.x;
        top = z1.transform.position.y;
        depth = z1.transform.position.z;
        // GetInt returns 0 when "best" has never been saved, so a first run starts with a best of
        // 0.
        bestscore = PlayerPrefs.GetInt("best");  //读取分数
        b.text = bestscore.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        if(gaming)
        {
            timenow += Time.deltaTime;
            t.text = string.Format("{0:N2}",timenow);
            l.text = life.ToString();
            s.text = score.ToString();
            overtab.SetActive(false);
            time += Time.deltaTime;
            js1+=Time.deltaTime;
            js2+=Time.deltaTime;
            js3 += Time.deltaTime;

            // gameover only clears gaming, so the spawn checks below still run in the frame where
            // life drops below 1.
            if(life<1)  //检测结束
            {
                gameover();
            }

            //第一种难度判定
            if(level<=2 && time>=gap)
            {
                time = 0;
                level++;
                if(level>2)
                {
                    cd11 *= 0.8f;
                    cd22 *= 0.9f;
                }
            }
            if (level<=2)
            {
                if (time >= gap)
                {
                    time = 0;
                    level++;
                }
            }
            else
            {
                // Beyond level 2, each gap2 seconds shrinks the intervals cumulatively, so with
                // cd1 = 2 level 4 spawns g1 every 0.64 seconds.
                if(time >=gap2)
                {
                    time = 0;
                    level++;
                    cd11 *= 0.8f;
                    cd22 *= 0.9f;
                }
            }

            // Levels 0 to 2 rebuild the intervals from the base values every frame, which also
            // undoes the shrinking after a restart; cd33 is set only here, so g3 keeps its base
            // rate.
            if(level==0)
            {
                cd11 = cd1;
                cd22 = cd2;
                cd33 = cd3;
            }
            if (level == 1)
            {
                cd11 = 0.7f*cd1;
                cd22 = 0.8f * cd2;
            }
            if (level == 2)
            {
                cd11 = 0.5f * cd1;
                cd22 = 0.6f * cd2;
            }
            

            if (js1 > cd11)  //检测生成
            {
                js1 = 0;
                appear(g1);
            }
            if(js2>cd22)
            {
                js2 = 0;
                appear(g2);
            }
            if(js3>cd33)
            {
                js3 = 0;
                appear(g3);
            }

            

        }
        else
        {
            overtab.SetActive(true);
            g.text = score.ToString();
            // Restart leaves level alone because gameover has already set it to 0.
            if (Input.GetKey(KeyCode.R))
            {
                gaming = true;
                score = 0;
                time = 0;
                timenow = 0;
                js1 = 0;
                js2 = 0;
                js3 = 0;
                life = 5;
            }
        }
    }

    void appear(GameObject t)
    {
        GameObject go = Instantiate(t);
        // x is random between the two markers, y and z come from z1; the prefab needs a Rigidbody
        // for the next line.
        go.transform.position = new Vector3(Random.Range(left, right), top, depth);
        // With dropspeed -5 and speedchange 1 the vertical speed lies between -6 and -4.
        go.GetComponent<Rigidbody>().velocity = new Vector3(0, dropspeed + Random.Range(-speedchange,speedchange), 0);
    }

    //处理游戏结束
    void gameover()
    {
        gaming = false;
        level = 0;
        time = 0;
        if(score>bestscore)
        {
            bestscore = score;
            b.text = bestscore.ToString();
            PlayerPrefs.SetInt("best",bestscore);
            PlayerPrefs.Save();
        }
    }

    //记录游戏时间决定难度什么的，游戏将随着时间逐渐变得困难。


    public static void gamestart()
    {

    }
    public static void lose()
    {
        life--;
    }

    /// <summary>
    /// Adds t to score as well as one life.
    /// </summary>
    public static void getlife(int t)
    {
        score += t;
        life++;
    }
    public static void gain(int t)
    {
        score += t;
    }
}
