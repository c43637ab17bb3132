/*
 * Runs a boss fight. An Update timer picks one of three attacks at random, and each attack
 * triggers an animation and drops a random number of meteor prefabs across the arena. A counter
 * advanced in FixedUpdate fires a separate, narrower middle volley. Player trigger contacts lower
 * HP, rescale the bar and flash the HP sprites. At 700, 400 and 100 HP a gem spawns on one side
 * and the static gemmed flag blocks damage. Below zero the next scene in build order loads.
 */
using UnityEngine;

public class BOSSslimeai : MonoBehaviour
{
    //aslinda slime` a stateMachine caka olacakti 
    //ama oyunun durumuna bakinca attack animasyonu icin slime geliyor
    // onu yaptirmak zor geliyor ondan basit tutdum
    public Animator anim;
    public Animator animSopa;

    public GameObject meteor;
    public GameObject bossHPbar;
    
    /// <summary>
    /// Counts down once per physics step. While negative, contacts deal damage and the HP sprites
    /// fade. A hit sets it to 110, so the boss can't be hurt again for 110 steps.
    /// </summary>
    public int damageCD;
    int nextAttack;

    float cd;
    float bossHP;

    float attackTime;
    float middleAttackCD;

    public SpriteRenderer bossHpSprite;
    public SpriteRenderer bossHpSprite2;

    /// <summary>
    /// Static, so one value is shared by every instance. It is set at each gem threshold and reset
    /// only in Start.
    /// </summary>
    public static bool gemmed;

    public GameObject gem;
    bool gem1;
    bool gem2;
    bool gem3;

    // Start is called before the first frame update
    void Start()
    {
        // The int overload excludes the max, giving 1 to 3 to match the three switch cases.
        nextAttack = Random.Range(1, 4); 
       
        bossHP = 1000;
        gemmed = false;
        attackTime = 6;
        middleAttackCD = 6;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            attackL();
        }

        bosslimeAI();
    

    // Each frame the alpha moves 2% of the way toward 0, so the fade speed depends on frame rate.
    if(damageCD < 0)
        {
            bossHpSprite.color = Color.Lerp(bossHpSprite.color , new Color(bossHpSprite.color.r, bossHpSprite.color.g, bossHpSprite.color.b, 0), 0.02f);
            bossHpSprite2.color = Color.Lerp(bossHpSprite2.color, new Color(bossHpSprite2.color.r, bossHpSprite2.color.g, bossHpSprite2.color.b, 0), 0.02f);
        }
    
    }

    private void FixedUpdate()
    {
        damageCD--;
        middleAttackCD++;
    }

    public void bosslimeAI()
    {
        //birbiri arkasina 3 oafkali saldiriyor
        cd += Time.deltaTime;
        if(cd> attackTime)
        {
            switch (nextAttack)
            {
                case 1:
                    attackL();
                    nextAttack = Random.Range(1, 4);
                    cd = 0;
                    // The int overload gives a wait of 3 or 4 seconds before the next attack.
                    attackTime = Random.Range(3, 5);
                    break;
                case 2:
                    attackM();
                    nextAttack = Random.Range(1, 4);
                    cd = 0;
                    // Always 4, since the max is excluded.
                    attackTime = Random.Range(4, 5);
                    break;
                case 3:
                    attackH();
                    nextAttack = Random.Range(1, 4);
                    cd = 0;
                    // A wait of 5 or 6 seconds.
                    attackTime = Random.Range(5, 7);
                    break;

            }
        }


        // With a 0.02 s fixed step, 360 steps is about 7.2 seconds.
        if(middleAttackCD > 360)
        {
            attackMiddleM();
            // A reset to between -5 and 4 means the next middle attack comes after 357 to 366
            // steps.
            middleAttackCD = Random.Range(-5, 5);
        }
    }

    //bos` un attacklari  L M H
    public void attackL()
    {
        animSopa.SetTrigger("hit");
        summonMeteor(Random.Range(2, 6));
    }
    public void attackM()
    {
        animSopa.SetTrigger("hit");
        summonMeteor(Random.Range(4, 7));
    }

    public void attackH()
    {
        animSopa.SetTrigger("hit");
        summonMeteor(Random.Range(5, 9));
    }

    public void attackMiddleM()
    {
        animSopa.SetTrigger("hit");
        summonMeteorMiddle(Random.Range(3, 7));

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && damageCD < 0 && gemmed == false)
        {
            damageCD = 110;
            bossHpSprite2.color = new Color(bossHpSprite2.color.r, bossHpSprite2.color.g, bossHpSprite2.color.b, 255);
            bossHpSprite.color = new Color(bossHpSprite.color.r, bossHpSprite.color.g, bossHpSprite.color.b, 255);

            // Damage is 40 to 74. Starting from 1000, the first threshold at 700 is crossed after
            // 5 to 8 hits.
            bossHP = bossHP - Random.Range(40, 75);
            // Bar width is the HP fraction, e.g. 640 HP gives 0.64.
            bossHPbar.transform.localScale = new Vector3(bossHP / 1000, 1, 1);

            // Each flag lets its gem spawn only once. Thresholds are 300 apart and a hit does at
            // most 74, so one hit crosses at most one threshold.
            if (bossHP < 700f && gem1 == false)
            {
                gemmed = true;
                gem1 = true;

                // Returns 1 or 2, so each side is equally likely.
                if (Random.Range(1, 3) == 1)
                {
                   
                    Instantiate(gem, new Vector3(-168f, -64f, 0), Quaternion.identity);

                }
                else
                {
                    Instantiate(gem, new Vector3(168f, -64f, 0), Quaternion.identity);
                }


            }
            if (bossHP < 400f && gem2 == false)
            {
                gemmed = true;
                gem2 = true;
                if (Random.Range(1, 3) == 1)
                {
                    Instantiate(gem, new Vector3(-168f, -64f, 0), Quaternion.identity);
                          
                }
                else
                {
                    Instantiate(gem, new Vector3(168f, -64f, 0), Quaternion.identity);
                }
            }

            if(bossHP < 100f && gem3 == false)
            {
                gemmed = true;
                gem3 = true;

                if (Random.Range(1, 3) == 1)
                {
                    Instantiate(gem, new Vector3(-168f, -64f, 0), Quaternion.identity);

                }
                else
                {
                    Instantiate(gem, new Vector3(168f, -64f, 0), Quaternion.identity);
                }
            }

            if (bossHP < 0f)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);

            }
        }
    }

    //ameteor fonksiyonlarini saldiri tipine gore verme
    public void summonMeteor(int met)
    {
        // Each meteor lands at a random x from -230 to 229 and a height from 150 to 699.
        for (int i = 0; i < met; i++)
        {
            Instantiate(meteor, new Vector3(Random.Range(-230,230),Random.Range(150,700),0) , Quaternion.identity);
        }
    }
    public void summonMeteorMiddle(int met)
    {
        for (int i = 0; i < met; i++)
        {
            // Same as summonMeteor, but x is limited to -80 to 79 so the volley falls near the
            // centre.
            Instantiate(meteor, new Vector3(Random.Range(-80, 80),Random.Range(150,700),0), Quaternion.identity);
        }
    }
}
