/*
 * Covers paths that JobTests does not reach: zero damage, a speed of zero, level thresholds and
 * the follower cap, drop amounts, a follower dying after a scene move, the birth cap, the other
 * goals, StageManager's flags and single instance, and clicks on empty space. Every test starts
 * from Fresh and uses JobTests' helpers.
 */
using UnityEngine;
using Xunit;
using static JobTests;

// The rules and branches that the JobTests rest on, one test a path that those don't take.
public class RuleTests {

	public RuleTests () {
		Fresh ();
	}

	[Fact]
	public void DamageOfZeroOrLessChangesNothing () {
		Play ("Map_0101");
		BaseBihaviour head = Creature ("Head"), enemy = Creature ("Enemy");
		// With these defences neither side is hurt, so hit points stay at their starting 80 and 60
		// and no popup is made.
		head.Defense = 5;
		enemy.Defense = 6;
		head.transform.position = enemy.transform.position;
		Host.Seconds (1);
		Assert.Equal (80, head.HitPoint);
		Assert.Equal (60, enemy.HitPoint);
		Assert.Equal (0, Count ("AttackValue(Clone)"));
	}

	[Fact]
	public void SwimOnlyUnderSpeed () {
		Play ("Home");
		BaseBihaviour head = Creature ("Head");
		head.Speed = 0;
		Host.Press (300, 300);
		Host.Frames (2);
		Assert.Equal (0, head.rigidBody.velocity.x);
	}

	[Fact]
	public void Experience () {
		Play ("Home");
		BaseBihaviour head = Creature ("Head"), follower = Creature ("Subordinate");
		// 1100 points pays 100 for level 2 and 900 for level 3, leaving 100.
		head.AddExpPoint (1100);
		Assert.Equal (3, head.Level);
		Assert.Equal (100, head.ExpPoint);
		// Follower level-ups leave the cap at 10. Taking the head from level 3 to 10 raises it to
		// 11.
		for (int i = 0; i < 9; i++) follower.LevelUp ();
		Assert.Equal (10, SetObject.SubTotalMax);
		for (int i = 0; i < 7; i++) head.LevelUp ();
		Assert.Equal (11, SetObject.SubTotalMax);
	}

	[Fact]
	public void Drops () {
		Play ("Home");
		SetObject drop = GameObject.Find ("Manager").GetComponent<SetObject> ();
		drop.PutOut (1825, new Vector2 (500, 500));
		Host.Seconds (0.5f);
		Assert.Equal (1, Count ("DNA_3000(Clone)"));
		Assert.Equal (1, Count ("DNA_500(Clone)"));
		Assert.Equal (1, Count ("DNA_100(Clone)"));
		// The second drop runs with no followers counted.
		SetObject.SubTotal = 0;
		drop.PutOut (600, new Vector2 (500, 500));
		Host.Seconds (0.5f);
		Assert.Equal (1, Count ("DNA_500(Clone)"));
	}

	[Fact]
	public void FollowerDeathAfterASceneMove () {
		Play ("Home");
		BaseBihaviour follower = Creature ("Subordinate");
		Application.LoadLevel ("Map_0101");
		Host.Frames (2);
		follower.transform.position = new Vector3 (-1000, 0, 0);
		follower.HitPoint = 0;
		follower.ExpPoint = 600;
		// A follower carried over from Home and then killed lowers the count from 2 to 1 and
		// leaves one particle.
		follower.StartUnderFire (5, 0.3f);
		Host.Seconds (0.5f);
		Assert.Equal (1, SetObject.SubTotal);
		Assert.Equal (1, Count ("GetParticle(Clone)"));
	}

	[Fact]
	public void NoBirthAtTheCap () {
		SetObject.SubTotal = 9;
		Play ("Home");
		// Loading Home neither resets nor adds to a count set beforehand.
		Assert.Equal (9, SetObject.SubTotal);
		Fresh ();
		SetObject.SubTotalMax = 2;
		Play ("Home");
		Host.Seconds (3);
		// With the cap at two and two followers, repeated meetings give no birth and no hearts.
		Breed (Creature ("Subordinate"), Creature ("Head"), 20);
		Assert.Equal (2, SetObject.SubTotal);
		Assert.Equal (0, Count ("RutHearts(Clone)"));
	}

	[Fact]
	public void Goals () {
		ToGoal ("Opening");
		Host.Seconds (3.1f);
		Assert.Equal ("Home", Application.loadedLevelName);
		Fresh ();
		ToGoal ("HideWorld");
		Host.Seconds (3.1f);
		Assert.Equal ("Map", Application.loadedLevelName);
		// The HideWorld goal leads to Map without setting Flg000.
		Assert.Equal (0, PlayerPrefs.GetInt ("Flg000"));
	}

	[Fact]
	public void StageManagerFlags () {
		PlayerPrefs.SetInt ("Flg001", 1);
		Play ("Opening");
		// Opening clears the saved stage flag.
		Assert.Equal (0, PlayerPrefs.GetInt ("Flg001"));
		PlayerPrefs.SetInt ("Flg001", 1);
		Application.LoadLevel ("Map");
		Host.Frames (1);
		StageManager second = new GameObject ("Second").AddComponent<StageManager> ();
		Host.Frames (1);
		// A second StageManager is destroyed within a frame, so StageManager.Instance stays the
		// first one.
		Assert.True (second == null);
		Assert.True (StageManager.Instance.Stage[0].Progress && StageManager.Instance.Stage[1].Progress);
		Assert.False (StageManager.Instance.Stage[2].Progress);
	}

	[Fact]
	public void ClickOnEmptySpaceOpensNoPanel () {
		Play ("Map_0101");
		Click (new Vector3 (-150, 100, 0));
		Assert.Equal (0, Count ("ParamPanel(Clone)"));
	}
}
