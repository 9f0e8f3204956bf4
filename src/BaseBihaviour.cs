/*
 * Runs the shared state of each creature. It spawns the creature's status bar, heals it, hurts it
 * and kills it, and moves it when the scene changes. Setup replaces the HitPointBar prefab
 * reference with the spawned bar's "HP_Bar" child, and later code reaches the bar's root through
 * that child's parent. Other scripts drive the damage and healing loops. EnemyBihaviour and
 * HeadControl call StartUnderFire and StopUnderFire from their collision handlers and set
 * CollisionGameObject. HeadControl calls StartRecuperative and StopRecuperative. AddExpPoint keeps
 * the level text and experience bar in step with the stats from BaseParameter.
 */
using UnityEngine;

public class BaseBihaviour : BaseParameter {

	[SerializeField]
	bool DontDestroyOnLoadFlag;
	[SerializeField]
	GameObject DeathBom;
	[SerializeField]
	GameObject RutHearts;
	[SerializeField]
	public GameObject HitPointBar;
	[SerializeField]
	GameObject ExperienceBar;	// 経験値バー
	[SerializeField]
	GameObject LevelText;
	[SerializeField]
	GameObject AttackValue;
	[SerializeField]
	GameObject RecuperativeValue;
	[SerializeField]
	string InitialStatus;

	GameObject Manager;
	/// <summary>
	/// Attacker scripts set this on collision enter and clear it on exit. UnderFire deals damage
	/// only while it is non-null.
	/// </summary>
	public GameObject CollisionGameObject;
	public HPHandle Hphandle;
	ExperienceHandle Ephandle;
	LevelWriter levelWriter;
	SetObject setObject;
	public Rigidbody2D rigidBody;

	public bool MoveSceneFlg;

	string CurrentScene = string.Empty;		// 現在のシーン
	/// <summary>
	/// Holds the attack value passed to StartUnderFire. It is read on every repeated UnderFire
	/// tick.
	/// </summary>
	int underAtPoint;						//衝突したゲームオブジェクトの攻撃力

	/// <summary>
	/// Spawns the bar prefab 5 units above the body and parents it to the body so it follows. It
	/// returns the inner "HP_Bar" child, not the spawned root.
	/// </summary>
	GameObject GetStatusBar() {		// 頭上にステータスバー生成
		Vector2 ObjPos = this.transform.position;	// Body 座標を取得
		ObjPos.y +=5;								// HPBarの座標調整
		GameObject hpBar = Instantiate(HitPointBar,ObjPos,Quaternion.identity)as GameObject;	// HPBarをインスタンス化
		hpBar.transform.parent = this.transform;	// HPBarの親オブジェクトを設定
		return hpBar.transform.FindChild("HP_Bar").gameObject;	// HP_Barを取得
	}

	// ゲーム起動時に呼び出す関数
	public void Start () {
		Setup ();							// セットアップ
	}

	void Setup () {
		// From here on HitPointBar is the child bar, so HitPointBar.transform.parent is the
		// spawned bar root.
		HitPointBar = GetStatusBar ();		// ステータスバーを生成
		Hphandle = HitPointBar.GetComponent<HPHandle> ();		// HpHandle.cs 割り当て
		Ephandle = ExperienceBar.GetComponent<ExperienceHandle> ();
		levelWriter = LevelText.GetComponent<LevelWriter> ();
		Manager = GameObject.Find ("Manager");			// Mannagerを取得
		setObject = Manager.GetComponent<SetObject> ();
		rigidBody = gameObject.GetComponent<Rigidbody2D> ();	// 物理演算異フォーネント取得
		// A non-empty Inspector value overrides the default "Normal" status. A "BackGround" status
		// then hides the whole bar root by setting its alpha to 0.
		if(!string.IsNullOrEmpty(InitialStatus)) Status = InitialStatus;		// 初期ステータス指定
		if(Status == "BackGround") HitPointBar.transform.parent.GetComponent<CanvasGroup>().alpha = 0;
		// The cached scene name lets MovingScene detect a scene load by comparing names.
		CurrentScene = Application.loadedLevelName;		// ステージのシーン
		// シーン移行後でも破壊しない
		if(DontDestroyOnLoadFlag)DontDestroyOnLoad(gameObject.transform.parent.gameObject);
	}

	void Update () {
		UnchangedPosition ();					// 座標固定化
		MovingScene ();
	}

	void UnchangedPosition(){
		// 頭上からレベルの値を描写
		Vector2 MovePos = this.transform.position;
		MovePos.y += 12;				// 適切な位置に調整
		LevelText.transform.position = MovePos;

		// ステータススペースの追従回転を制御
		HitPointBar.transform.parent.transform.rotation = Quaternion.identity;
				ExperienceBar.transform.parent.transform.rotation = Quaternion.identity;
				// Resetting the rotation every frame keeps the bars and the level text upright
				// while the body rotates.
				LevelText.transform.rotation = Quaternion.identity;
	}

	// Playerの移動速度に制限をつける計算式
	void LimitOfVelocity () {
		float nowSpeed = rigidBody.velocity.magnitude;
		// 適正な速度でなければ
		if (nowSpeed > Speed) {
			rigidBody.velocity = 0.001f * rigidBody.velocity;
		}
	}

	// 経験値付与
	public void AddExpPoint (int addPoint) {
		// レベルアップ
		while (ExpPoint + addPoint >= MaxExpPoint) {
			// Each loop pays off the experience left to the next level, and LevelUp resets
			// ExpPoint to 0. Example: ExpPoint 100, MaxExpPoint 200 and addPoint 250 give addPoint
			// 150 after level 2, with max 900. Since 150 < 900 the loop ends, so ExpPoint becomes
			// 150.
			addPoint -= (MaxExpPoint - ExpPoint);		// 余剰経験値の計算
			LevelUp();
		}
		ExpPoint += addPoint;
		levelWriter.Level ();	// レベルの描写
		Ephandle.OutEp();			// 経験値バー描写
	}

	// Body 状態変化
	public void ChangeStatus (string underStatus) {
		Status = underStatus;
	}

	// dead
	void Death () {
		StopUnderFire ();	// 死亡は一度だけ
		// ゲームオブジェクトタグが Subordinate ならば
		switch (gameObject.tag) {
		// Subordinates lower the shared count shown by CurrentSceneSubTotal.
		case "Subordinate":
			SetObject.SubTotal--;
			Debug.Log(SetObject.SubTotal);
			break;
		// When the head dies, the screen fades to black and then the "Dead" scene loads.
		case "Head":
			CameraFade.StartAlphaFade (Color.black, false, 1f, 0f, () => { 
				Application.LoadLevel("Dead");});
			break;
		}
		try{
			// An exception here is only logged, so the explosion and the destroy below still run.
			Manager.GetComponent<SetObject> ().PutOut(ExpPoint , this.transform.position);
		}
		catch(System.Exception e){
			Debug.Log(e);
		}
		
		GameObject bom = Instantiate (DeathBom, gameObject.transform.position, Quaternion.identity)as GameObject;	// 爆発
		Destroy (bom,2);							// 爆発の残像削除
		// The 0.4 s delay leaves the object briefly in place while the explosion appears.
		Destroy (gameObject,0.4F);	// ゲームオブジェクト削除
	}

	public void Rut(){
		try{
		// Integer Random.Range excludes its maximum, so it passes a value from -9 to 1. Hearts
		// appear for 3 seconds only when BirthSubChild returns true.
		if(Manager.GetComponent<SetObject> ().BirthSubChild(Random.Range(-9,2),this.transform.position)){
			// ハートオブジェクト生成
			GameObject hearts = Instantiate (RutHearts, transform.position, Quaternion.identity)as GameObject;
			hearts.transform.parent = this.transform;
			Destroy(hearts,3);
		}
		}
		catch(System.Exception e){
			Debug.Log(e);
		}
	}

	void MovingScene(){
		// The check is true once per scene load, because CurrentScene is updated inside it.
		// Enemies never move.
		if (Application.loadedLevelName != CurrentScene && gameObject.tag != "Enemy") {
			// The float Random.Range gives each axis a value in [-7, 6].
			gameObject.transform.position = new Vector2 (Random.Range (-7f, 6f), Random.Range (-7f, 6f));//ランダムな座標
			if(gameObject.tag == "Head") GetComponent<HeadControl>().MovingScene ();
			Manager = GameObject.Find ("Manager");		// 新しいMannagerを取得
			CurrentScene = Application.loadedLevelName;
			// 追従不具合対策
			MoveSceneFlg = true;
			// MoveSceneFlg stays true for one second after the move.
			Invoke("MoveSceneFlgChanger", 1f);
			// In the "Map" scene this overrides the random position with a fixed one.
			if(Application.loadedLevelName == "Map") gameObject.transform.position = new Vector3(100f,100f,500f);
		}
	}

	void MoveSceneFlgChanger(){
		MoveSceneFlg = false;
	}

	// ダメージを受ける
	void UnderFire () {
		// Damage is attack minus Defense, and it is applied only when positive. Example: attack 5
		// against Defense 3 takes 2 HP per tick. The first tick that finds HitPoint at 0 or below
		// calls Death instead.
		if (HitPoint > 0) {	// 体力が残っていれば
			int WoundPoint = underAtPoint - Defense;	// ダメージを整形
			// ダメージがあり，衝突したGameObjectがあって
			if (WoundPoint > 0 && CollisionGameObject != null) { 
				HitPoint -= WoundPoint;			// ダメージ
				Hphandle.OutHp(HitPoint);	// HPバーを下げる
				GameObject hp = Instantiate(AttackValue,transform.position,Quaternion.identity)as GameObject;	// 与ダメージが直感的に分かるオブジェクトを生成
				hp.GetComponent<UnityEngine.UI.Text>().text = WoundPoint.ToString();
				if(gameObject.tag == "Enemy")hp.GetComponent<UnityEngine.UI.Text>().CrossFadeColor(Color.white,0.1f,true,true);
			}
		}
		else if(HitPoint <= 0)Death ();	// 体力が無ければ	
	}

	// Invokeを開始
	public void StartUnderFire(float _atPoint, float _atRate) {
		// The float attack is truncated to an int.
		underAtPoint = (int)_atPoint;	// 攻撃力代入
		// The first hit lands immediately, and then one lands every _atRate seconds. The default
		// AttackRate of 0.30 gives about three hits a second.
		InvokeRepeating ("UnderFire", 0, _atRate);
	}

	// Invokeを終わらせる
	public void StopUnderFire () {
		CancelInvoke("UnderFire");
	}

	// 体力回復
	void Recuperative () {
		// Heals by Resilience, never past MaxHitPoint.
		if (HitPoint < MaxHitPoint) {
			HitPoint += Resilience;
			// Example: HitPoint 59, MaxHitPoint 60 and Resilience 3 give 62, which is clamped to
			// 60.
			if(HitPoint > MaxHitPoint) HitPoint = MaxHitPoint;
			Hphandle.OutHp(HitPoint);
			// 体力回復が直感的に分かるオブジェクトを生成
			GameObject hp = Instantiate(RecuperativeValue,transform.position,Quaternion.identity)as GameObject;
			hp.GetComponent<UnityEngine.UI.Text>().text = Resilience.ToString();
		}
	}

	// Resilience開始用
	public void StartRecuperative() {
		// The first heal comes after 0.3 s and then once every second while a subordinate overlaps
		// the head.
		InvokeRepeating ("Recuperative", 0.3f, 1.0f);
	}

	// Resilience終了
	public void StopRecuperative() {
		CancelInvoke ("Recuperative");
	}
}
