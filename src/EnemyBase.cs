/*
 * Drives one enemy that walks down its lane, stops to attack when a player or wall lies within
 * reach below it, and takes damage, status effects and knockback from outside. Update gates
 * everything on the shared stop flags and the wait timer. It then picks Move or AttackMotion by a
 * downward raycast whose length scales with range. Damage can lead to Death, which tweens the body
 * away and calls DeathEnd when the tween completes. Move and DeathEnd report losses or clears to
 * GameSystem.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour {
	[HideInInspector]
	public int line;
	[HideInInspector]
	public int imageId = 1;
	[HideInInspector]
	public int hitPointMax;
	[HideInInspector]
	public int hitPoint;
	[HideInInspector]
	public int speed;
	[HideInInspector]
	public float wait;
	[HideInInspector]
	public float attackwait;
	[HideInInspector]
	public int attack;
	[HideInInspector]
	public int atCount;
	[HideInInspector]
	public int moveType;
	[HideInInspector]
	public int sp1;
	[HideInInspector]
	public int sp2;
	[HideInInspector]
	public int sp3;
	[HideInInspector]
	public int range;//0=近接型 1=遠隔型(4) 2=遠隔型(6)
	protected int wound;//0=wound無し
	protected int speedDown;//0=SpeedDown無し
	protected float woundTime;
	protected float speedDownTime;
	protected int accumulation;//端数(0~9)蓄積
	/// <summary>
	/// Animation clock shared by Move and AttackMotion, so switching between them continues from
	/// whatever value the other left.
	/// </summary>
	protected float time;
	/// <summary>
	/// Base ray length copied from the first player in Start; range 1 and 2 scale it by 4 and 6.
	/// </summary>
	protected float raydistance;
	protected UISprite sprite;
	public UISprite gauge;
	public UISprite gaugewaku;
	public BreathMove dedanimation;
	public BoxCollider colider;
	/// <summary>
	/// Holds the deathFlag of the player on this enemy's line, as found in Update.
	/// </summary>
	protected bool linePlayer;
	/// <summary>
	/// Set after a melee hit by imageId 10; the enemy then walks down without attacking until y
	/// reaches -70.
	/// </summary>
	bool movelengeflag;
	int layerMaskPlayer;
	int layerMaskWall;
	public bool bossFlag = false;
	/// <summary>
	/// Tint selector read at the end of Update: 1 for an active wound or slow, 2 for low health
	/// with sp 10 or 11; 0 leaves the color as it is.
	/// </summary>
	protected int condition;
	

	protected void Start () {
		sprite = GetComponent<UISprite>();
		sprite.ResizeCollider();

		// Requires GameSystem.instance to hold at least one player when the enemy starts.
		raydistance = GameSystem.instance.players[0].raydistance;

		layerMaskPlayer = 1 << LayerMask.NameToLayer("Player");
		layerMaskWall = 1 << LayerMask.NameToLayer("Wall");
	}

	protected void Update () {

		// Applied every frame before the stop checks, so the layer is set even while paused.
		gameObject.layer = LayerMask.NameToLayer("Enemy");

		if(GameSystem.instance.monsterStop){
			return;
		}
		if(GameSystem.instance.stop){
			return;
		}

		if(!dedanimation.enabled){
			// The collider is on only once the enemy is below y 186; this is skipped during the
			// death animation so Death's disable stands.
			colider.enabled = 186f > transform.localPosition.y;
		}

		// If several players share the line, the last one in the list decides.
		for(int i=0; i<GameSystem.instance.players.Count; i++){
			if(GameSystem.instance.players[i].line == line){
				linePlayer = GameSystem.instance.players[i].deathFlag;
			}
		}

		if(wait <= 0f){

			if(movelengeflag){
				// Uses the same slowed speed as Move; returning here skips the attack check until
				// the walk ends.
				int moveSpeed = speedDown >= 1 ? (int)(speed*.8f): speed;
				transform.localPosition += Vector3.down * (Time.deltaTime * moveSpeed);
				if(transform.localPosition.y <= -70f){
					movelengeflag = false;
				}else{
					return;
				}
			}

			RaycastHit hit;

			// The ray starts 0.19 above the enemy and looks down for a player or wall; nothing
			// within reach means keep walking.
			if(range == 0 && !Physics.Raycast(transform.position + Vector3.up * 0.19f,Vector3.down,out hit,raydistance * 1f,layerMaskPlayer | layerMaskWall)){

				Move();

			}else if(range == 1 && !Physics.Raycast(transform.position + Vector3.up * 0.19f,Vector3.down,out hit,raydistance * 4f,layerMaskPlayer | layerMaskWall)){

				Move();

			}else if(range == 2 && !Physics.Raycast(transform.position + Vector3.up * 0.19f,Vector3.down,out hit,raydistance * 6f,layerMaskPlayer | layerMaskWall)){

				Move();

			}else if(186f <= transform.localPosition.y){

				// Above y 186 the enemy keeps walking even with a target in reach, matching the
				// collider rule above.
				Move();

			}else if(GameSystem.instance.wall.hitpoint > 0){

				// Attacks only while the wall still has hit points; otherwise the enemy stands
				// still.
				AttackMotion();
			}

			// The gauge refreshes only on frames where wait has run out.
			gauge.fillAmount = hitPoint / (float)hitPointMax;
			
		}else{
			
			wait -= Time.deltaTime;
		}

		if(wound >= 1){
			woundTime -= Time.deltaTime;
			// Either status sets condition to 1 each frame; when one expires it sets 0, and a
			// status still running sets 1 again on its next pass.
			condition = 1;
			if(woundTime <= 0){
				wound = 0;
				condition = 0;
			}
		}
		if(speedDown >= 1){
			speedDownTime -= Time.deltaTime;
			condition = 1;
			if(speedDownTime <= 0){
				speedDown = 0;
				condition = 0;
			}
		}

		// Low health means at most 30 % of hitPointMax; this runs after the status checks, so it
		// overrides their tint.
		if(sp1 == 11 || sp2 == 11 || sp3 == 11){
			if((float)hitPoint/(float)hitPointMax <= .3f){
				condition = 2;
			}
		}

		if(sp1 == 10 || sp2 == 10 || sp3 == 10){
			if((float)hitPoint/(float)hitPointMax <= .3f){
				condition = 2;
			}
		}

		if(condition == 1){
			sprite.color = new Color(100f/255.0f, 121f/255.0f ,255f/255.0f);
		}else if(condition == 2){
			sprite.color = new Color(1f, 64f/255, 64f/255);
		}
	}

	protected void Move(){

		time += Time.deltaTime;

		// Walk cycle: frame 2 up to 0.3 s, frame 3 up to 0.6 s, then the clock restarts on the
		// first frame past 0.6 s.
		if(time <= 0.3f){
			sprite.spriteName = "enemy_" + imageId + "_2";
		}else if(time <= 0.6f){
			sprite.spriteName = "enemy_" + imageId + "_3";
		}else if(time <= 0.9f){
			time = 0f;
		}
		
		// A slow cuts speed to 80 %, truncated to int: 55 becomes 44.
		int moveSpeed = speedDown >= 1 ? (int)(speed*.8f): speed;
		
		transform.localPosition += Vector3.down * (Time.deltaTime * moveSpeed);

		// Past y -480 the enemy has got through: it costs one defence point and counts as removed,
		// and the loss check runs before the clear check.
		if(transform.localPosition.y < -480f){
			Destroy(gameObject);
			GameSystem.instance.defenceNumber--;
			GameSystem.instance.totalenemy--;

			if(GameSystem.instance.defenceNumber <= 0){
				GameSystem.instance.ContinuwWindowOpen();
			}else if(GameSystem.instance.totalenemy <= 0){
				GameSystem.instance.GameClearAnimation();
			}
		}
	}

	protected void AttackMotion(){
		
		time += Time.deltaTime;
		
		// Wind-up frames 4, 5 and 6 run 0.2 s each; the hit lands on the first frame past 0.6 s.
		if(time <= 0.2f){
			sprite.spriteName = "enemy_" + imageId + "_4";
		}else if(time <= 0.4f){
			sprite.spriteName = "enemy_" + imageId + "_5";
		}else if(time <= 0.6f){
			sprite.spriteName = "enemy_" + imageId + "_6";
		}else{
			sprite.spriteName = "enemy_" + imageId + "_1";
			time = 0f;

			RaycastHit hit;

			// The target is checked again at the moment of the hit, so one that left reach during
			// the wind-up takes nothing.
			if(range == 0 && Physics.Raycast(transform.position + Vector3.up * 0.19f,Vector3.down,out hit,raydistance * 1f,layerMaskPlayer | layerMaskWall) 
				|| range == 1 && Physics.Raycast(transform.position + Vector3.up * 0.19f,Vector3.down,out hit,raydistance * 4f,layerMaskPlayer | layerMaskWall) 
				|| range == 2 && Physics.Raycast(transform.position + Vector3.up * 0.19f,Vector3.down,out hit,raydistance * 6f,layerMaskPlayer | layerMaskWall)){
				
				// Base critical chance is 15 out of the 101 values 0 to 100; sp 10 doubles it to
				// 30 at low health.
				int criticalChance = 15;
				// Modifiers apply in order, each truncated: attack 50 wounded gives 40, sp 11 at
				// low health 48, a critical 60.
				int damage = attack;
				if(wound >= 1){
					damage = (int)(damage*.8f);
				}

				if(sp1 == 11 || sp2 == 11 || sp3 == 11){
					if((float)hitPoint/(float)hitPointMax <= .3f){
						damage = (int)(damage*1.2f);
					}
				}

				if(sp1 == 10 || sp2 == 10 || sp3 == 10){
					if((float)hitPoint/(float)hitPointMax <= .3f){
						criticalChance = criticalChance + 15;
					}
				}

				int knockback = 0;

				if(UnityEngine.Random.Range(0,100+1) < criticalChance){
					damage = (int)(damage*1.25f);
					knockback = 50;
				}

				if(range == 0){

					// A melee hit lands on whatever the ray found: a PlayerBase gets the full
					// damage data, otherwise a Wall gets Wall.Damage with no arguments.
					PlayerBase player = hit.collider.transform.GetComponent<PlayerBase>();
					if(player != null){

						player.Damage(damage,atCount,imageId,false,knockback);

					}else{
						
						Wall wall = hit.collider.transform.GetComponent<Wall>();
						if(wall != null){
							wall.Damage();
						}
					}

					// imageId 10 alternates: after a melee hit it becomes ranged and first walks
					// on to y -70, and after a ranged shot it turns melee again.
					if(imageId == 10){
						range = 1;
						movelengeflag = true;
					}

				}else{
					// Ranged attacks go out as a bullet through GameSystem, carrying line, damage,
					// hit count and knockback.
					GameSystem.instance.BulletAnimation(gameObject,line,damage,atCount,imageId,10,knockback);

					if(imageId == 10){
						range = 0;
					}
				}
				
			}
			// attackwait is in milliseconds; a slow adds 20 % before the int cast, so 1500 becomes
			// 1800, a wait of 1.8 s. It is set after every cycle, hit or not.
			wait = speedDown >= 1 ? (int)(attackwait*1.2f)/1000f : attackwait/1000f;
		}
	}

	public void Damage(int damage,int knockBack,int attackcount,int damageimageId,bool magicflag,int category,bool clitical){

		// Damage builds up in tenths: only whole tens become hit points, and reductions act on
		// those. With 3 stored and 25 incoming, ac is 2 and 8 stays for the next hit.
		accumulation += damage;
		int ac = accumulation/10;

		// Reductions for the same category stack by multiplication, each truncated: sp 1 and 4 on
		// category 1 turn 10 into 7, then 4.
		if(sp1 == 1 || sp2 == 1 || sp3 == 1){//物理打撃軽減1(物理25%))
			if(category == 1){
				ac = (int)(ac*.75f);
			}
		}
		if(sp1 == 2 || sp2 == 2 || sp3 == 2){//火炎攻撃軽減2(物理/火炎属性攻撃25%))
			if(category == 2){
				ac = (int)(ac*.75f);
			}
		}
		if(sp1 == 3 || sp2 == 3 || sp3 == 3){//電撃攻撃軽減3(物理/電撃属性攻撃25%))
			if(category == 3){
				ac = (int)(ac*.75f);
			}
		}
		if(sp1 == 4 || sp2 == 4 || sp3 == 4){//物理打撃大軽減4(物理40%))
			if(category == 1){
				ac = (int)(ac*.6f);
			}
		}
		if(sp1 == 5 || sp2 == 5 || sp3 == 5){//火炎攻撃大軽減5(物理/火炎属性攻撃40%)
			if(category == 2){
				ac = (int)(ac*.6f);
			}
		}
		if(sp1 == 6 || sp2 == 6 || sp3 == 6){//電撃攻撃大軽減6(物理/電撃属性攻撃40%)
			if(category == 3){
				ac = (int)(ac*.6f);
			}
		}
		if(sp1 == 7 || sp2 == 7 || sp3 == 7){//物理打撃超軽減7(物理50%)
			if(category == 1){
				ac = (int)(ac*.5f);
			}
		}
		if(sp1 == 8 || sp2 == 8 || sp3 == 8){//火炎攻撃超軽減8(物理/火炎属性攻撃50%)
			if(category == 2){
				ac = (int)(ac*.5f);
			}
		}
		if(sp1 == 9 || sp2 == 9 || sp3 == 9){//電撃攻撃超軽減9(物理/電撃属性攻撃50%)
			if(category == 3){
				ac = (int)(ac*.5f);
			}
		}

		// Keeps the 0 to 9 remainder of the raw total, taken before any reduction.
		accumulation -= accumulation/10*10;
		
		hitPoint -= ac;

		int diffDamage = 0;
		// Resets the body to its standing frame on every hit.
		sprite.spriteName = "enemy_" + imageId + "_1";

		int parts = 0;
		// Splits the damage into as many popups as attackcount allows without zeros; the first
		// also takes the remainder. 7 over 3 hits shows 3, 2, 2.
		for(int i=attackcount; i>0; i--){
			if(ac/i > 0){
				parts = i;
				diffDamage = ac%i;
				break;
			}
		}

		// With ac 0 or attackcount below 1 no number popup is shown, but the hit effect below
		// still plays.
		for(int i = 0; i < parts; i++){
			if(i == 0 && diffDamage > 0){
				GameSystem.instance.DamageAnimationEnemy(gameObject,(ac/parts+diffDamage).ToString());
			}else{
				GameSystem.instance.DamageAnimationEnemy(gameObject,(ac/parts).ToString());
			}
		}

		GameSystem.instance.EffectAnimationEnemy(gameObject,damageimageId,magicflag);

		int ballback = knockBack;

		// Only the first matching knockback reduction applies, checked in the order 15, 16, 17;
		// the result is floored at 0.
		if(sp1 == 15 || sp2 == 15 || sp3 == 15){//吹き飛ばし軽減15(ノックバック量20減)
			ballback -= 20;
		}else if(sp1 == 16 || sp2 == 16 || sp3 == 16){//吹き飛ばし大軽減16(ノックバック量35減)
			ballback -= 35;
		}else if(sp1 == 17 || sp2 == 17 || sp3 == 17){//吹き飛ばし無効17(ノックバック量50減)
			ballback -= 50;
		}
		if(ballback < 0){
			ballback = 0;
		}
		
		if(hitPoint > 0){
			// Bosses are pushed back only on a critical; a knockback also clears wait, so the next
			// attack check can come at once.
			if(!bossFlag || clitical){
				iTween.MoveTo(gameObject,iTween.Hash("y",transform.localPosition.y + ballback,"islocal",true,"easetype",iTween.EaseType.linear,"time",0.1f));

				wait = 0;
			}
		}else{
			Death();
		}
	}

	public void Death(){
		// The long wait keeps Update from moving or attacking during the one-second fall.
		wait = 99f;
		gaugewaku.enabled = false;
		colider.enabled = false;
		gauge.fillAmount = 0f;
		iTween.MoveTo(gameObject,iTween.Hash("x",transform.localPosition.x + (UnityEngine.Random.Range(0,2) == 0 ? 50 : -50),"y",transform.localPosition.y+90f,"islocal",true,"easetype",iTween.EaseType.linear,"time",1f
		                                     ,"oncompletetarget",gameObject,"oncomplete","DeathEnd"));
		
		// While this is enabled, Update leaves the collider off.
		dedanimation.enabled = true;
	}
	
	void DeathEnd(){
		dedanimation.enabled = false;
		transform.localScale = Vector3.one;
		sprite.spriteName = "ef_death";
		sprite.MakePixelPerfect();
		// The death sprite shows for 0.2 s before removal; the enemy count drops here, not in
		// Death.
		Destroy(gameObject,0.2f);
		
		if(GameSystem.instance != null){
			GameSystem.instance.totalenemy--;
			
			if(GameSystem.instance.totalenemy <= 0){
				GameSystem.instance.GameClearAnimation();
			}
		}
	}

	public void ContinueKnockBack(){
		// Pushes the enemy 300 units up over 0.1 s, with no boss or sp reduction applied.
		iTween.MoveTo(gameObject,iTween.Hash("y",transform.localPosition.y + 300,"islocal",true,"easetype",iTween.EaseType.linear,"time",0.1f));
	}

	/// <summary>
	/// Starts or restarts a wound by replacing the timer, not adding to it. While it is active,
	/// Update tints the enemy and AttackMotion cuts its damage to 80 %.
	/// </summary>
	public void Wound(float time){
		woundTime = time;
		wound = 1;
	}

	/// <summary>
	/// Like Wound, this replaces the timer; while it is active, movement runs at 80 % speed and
	/// attack waits grow by 20 %.
	/// </summary>
	public void SpeedDown(float time){
		speedDownTime = time;
		speedDown = 1;
	}


}
