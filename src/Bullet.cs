using UnityEngine;


public class Bullet : MonoBehaviour
{

    [HideInInspector]
    public bool playflag = false;

    private int animeCount = 0;

    public UISprite bulletSprite;
    private int ram = 0;
    private int line;
    private int attack;
    private int attackcount;
    private int speed;
    private int spritename;
    private int knockback;
    private float raydistance;

    void Start()
    {
        // Ray length is read once, from the first player, so every player shares that reach.
        raydistance = GameSystem.instance.players[0].raydistance;
    }
    

    void Update()
    {
        if (playflag)
        {
            // Moves down to a local y of -240; a shot that gets there without a hit ends (inactive,
            // flag off), freeing its slot of the pool.
            if (transform.localPosition.y > -240)
            {
                // Speed is in local units per frame, so the fall rate depends on frame rate.
                transform.localPosition = transform.localPosition + Vector3.down * speed;

                // The ray starts 0.1 above the bullet and points down, so it hits players and walls at
                // or just below it within raydistance (not the enemy that shot it).
                RaycastHit[] hit = Physics.RaycastAll(transform.position + Vector3.up * 0.1f, Vector3.down, raydistance, 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Wall"));
                if (hit != null)
                {
                    // Every object the ray hits takes damage in the same frame, so a shot can
                    // strike several players or walls at once.
                    for (int i = 0; i < hit.Length; i++)
                    {
                        PlayerBase player = hit[i].collider.gameObject.GetComponent<PlayerBase>();
                        if (player != null)
                        {
                            player.Damage(attack, attackcount, spritename, false, knockback);
                        }
                        else
                        {
                            var wall = hit[i].collider.gameObject.GetComponent<Wall>();
                            if (wall != null)
                            {
                                wall.Damage();
                            }
                        }
                        // Deactivating inside the loop does not end it; remaining hits in this
                        // frame are still handled.
                        gameObject.SetActive(false);
                        playflag = false;
                    }
                }



            }
            else
            {
                gameObject.SetActive(false);
                playflag = false;
            }
        }
    }

    /// <summary>
    /// ダメージ表記アニメーションの再生
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="attack">Attack.</param>
    public void AnimetionStart(GameObject target, int line, int attack, int attackcount, int spritename, int speed, int knockBack)
    {
        this.line = line;
        this.attack = attack;
        this.speed = speed;
        this.attackcount = attackcount;
        this.spritename = spritename;
        this.knockback = knockBack;
        bulletSprite.spriteName = "enemy_" + spritename + "_bullet";
        // Starts 0.1 above the target's world position, matching the raycast origin offset.
        gameObject.transform.position = target.gameObject.transform.position + Vector3.up * 0.1f;
        gameObject.SetActive(true);
        playflag = true;
    }






}
