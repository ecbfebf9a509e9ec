/*
 * Plays the ShipLevel battle by feeding input and stepping simulated frames, then checks what the
 * scene holds. The checks cover distance and heading of the ship, turret angles, counts of
 * rockets, bullets, jets and bombs, health values, cash and coins. xUnit makes a new instance for
 * every test, so the constructor boots the level afresh each time. Before booting, it marks the
 * pre-play, air-strike and game tutorials as seen. The helpers fetch objects by name (inactive
 * ones too), set touches one frame at a time, and measure travel along the ship's heading over one
 * simulated second. Tests release each key, joystick and touch they set before the next
 * measurement, and statics they change (events, FrameTime) are put back.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle in the example's "ShipLevel" after the tutorials: driving, aiming, fire buttons,
/// damage and kills, enemy fire and the SAM, the air strike, and the older weapons.
/// </summary>
public class BattleTests : GameTest
{
	/// <summary>
	/// The tutorial flags are set before Boot so that they are already in place when ShipLevel
	/// loads.
	/// </summary>
	public BattleTests()
	{
		StartServer();
		Methods.resumeGame();
		Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
		Tank3DMenuTutorialManager.SetAirstrikeTutorialDone(1);
		PreferenceManager.setGameTutorialShown();
		Boot("ShipLevel");
	}

	/// <summary>
	/// Searches active objects first, then falls back to Scenes.FindInactive, so an object that is
	/// switched off can still be fetched by name.
	/// </summary>
	static GameObject Obj(string name)
	{
		return GameObject.Find(name) ?? Scenes.FindInactive(name);
	}

	/// <summary>
	/// Returns every loaded object of type T. Tests read its Length to count rockets, bullets, jets
	/// or bombs at that moment.
	/// </summary>
	static T[] All<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>();
	}

	static HealthController Health(string name)
	{
		return Obj(name).GetComponent<HealthController>();
	}

	/// <summary>
	/// Each call is exactly one frame with one finger in the given phase. Tests end a gesture with
	/// Input.SetTouches() and no arguments.
	/// </summary>
	static void Touch(float x, float y, TouchPhase phase)
	{
		Input.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
		Engine.Step();
	}

	// One frame of several fingers, each given as id, x and phase at y 300.
	static void Touches(params (int id, float x, TouchPhase phase)[] fingers)
	{
		// Finger ids let the code under test tell fingers apart. The lift-order and cancel tests
		// depend on this.
		Input.SetTouches(Array.ConvertAll(fingers, f => new Touch { fingerId = f.id, position = new Vector2(f.x, 300), phase = f.phase }));
		Engine.Step();
	}

	// How far the ship goes along its heading in a second of the input, from standstill.
	static float Drive(Action input)
	{
		Transform ship = Obj("PlayerShip").transform;
		// Speed left over from an earlier drive must not count toward this measurement.
		ship.rigidbody.velocity = Vector3.zero;
		Vector3 start = ship.position;
		input();
		Engine.Run(1f);
		// Takes the heading at the end of the second. For example, 3 units forward plus 4 sideways
		// gives 3, and moving backwards gives a negative number.
		return Vector3.Dot(ship.position - start, ship.forward);
	}

	[Fact]
	public void EachControlSchemeDrivesTheShipAndTheSwitchCyclesThem()
	{
		Transform ship = Obj("PlayerShip").transform;
		float heading = ship.eulerAngles.y;
		Assert.True(Drive(() => Find<CNJoystick>().SetInput(1, 1)) > 0.5f);
		Assert.True(ship.eulerAngles.y > heading + 0.5f);
		// Releases the stick and steps once, so the keyboard scheme starts from rest.
		Find<CNJoystick>().SetInput(0, 0);
		Engine.Step();

		TmpJoyControl control = Find<TmpJoyControl>();
		// Starts from scheme 0 (the keyboard). Each OnClick that follows moves on, and the label
		// checks show the order: 2 Joysticks, Touch, then 1 Joysticks.
		control.setControl(0);
		Assert.True(Drive(() => Input.SetKey(KeyCode.UpArrow, true)) > 1f);
		Input.SetKey(KeyCode.UpArrow, false);
		heading = ship.eulerAngles.y;
		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Run(0.5f);
		Input.SetKey(KeyCode.LeftArrow, false);
		// Half a second of LeftArrow must turn 10 to 60 degrees left. DeltaAngle keeps the result
		// within -180..180, so going from 10 to 350 reads as -20.
		Assert.InRange(Mathf.DeltaAngle(heading, ship.eulerAngles.y), -60f, -10f);

		control.SendMessage("OnClick");
		Assert.Equal("Control: 2 Joysticks", control.controlName.text);
		UMJDemo_Joystick stick = Obj("MoveStick").GetComponent<UMJDemo_Joystick>();
		// The on-screen stick is driven by writing its force and direction fields. Force 100 and
		// direction y 100 must carry the ship over 1 unit forward.
		Assert.True(Drive(() => { stick.JSK_TouchForce = 100; stick.JSK_Direction = new Vector2(0, 100); }) > 1f);
		stick.JSK_TouchForce = 0;

		control.SendMessage("OnClick");
		Assert.Equal("Control: Touch", control.controlName.text);
		// A finger that begins at y 300 and holds 200 pixels higher at y 500 must drive the ship
		// forward.
		Assert.True(Drive(() => { Touch(200, 300, TouchPhase.Began); Touch(200, 500, TouchPhase.Stationary); }) > 1f);
		Touch(200, 500, TouchPhase.Ended);
		Input.SetTouches();

		control.SendMessage("OnClick");
		Assert.Equal("Control: 1 Joysticks", control.controlName.text);
		// Leaving the Touch scheme switches off the ship's touchController.
		Assert.False(ship.GetComponent<touchController>().enabled);
		heading = ship.eulerAngles.y;
		Assert.True(Drive(() => Find<CNJoystick>().SetInput(1, 1)) > 0.5f);
		Assert.True(Mathf.DeltaAngle(heading, ship.eulerAngles.y) > 0.5f);
		// Chosen by its index, the single joystick shows its joystick too.
		control.setControl(3);
		Assert.True(Drive(() => Find<CNJoystick>().SetInput(1, 1)) > 0.5f);
	}

	[Fact]
	public void TouchSchemeStopsOnACancelledFingerAndDrivesAfterTwoFingersLift()
	{
		// Index 2 selects the Touch scheme this test drives.
		Find<TmpJoyControl>().setControl(2);
		Drive(() => { Touch(200, 300, TouchPhase.Began); Touch(200, 500, TouchPhase.Stationary); });
		// The finger is cancelled instead of lifted. The ship must then travel under 0.5 in a
		// second with no input.
		Touch(200, 500, TouchPhase.Canceled);
		Input.SetTouches();
		Assert.True(Drive(() => { }) < 0.5f);

		// The left finger lifts before the right one; a new left finger then drives.
		Touches((0, 200, TouchPhase.Began), (1, 1000, TouchPhase.Began));
		// Finger 0 at x 200 lifts while finger 1 at x 1000 stays down, and finger 1 lifts in the
		// next frame. After this, a fresh finger must still drive.
		Touches((0, 200, TouchPhase.Ended), (1, 1000, TouchPhase.Stationary));
		Touches((1, 1000, TouchPhase.Ended));
		Assert.True(Drive(() => { Touch(200, 300, TouchPhase.Began); Touch(200, 500, TouchPhase.Stationary); }) > 1f);
	}

	[Fact]
	public void TurretTurnsFromKeysAndDragsLocksShipsAndMarksAircraft()
	{
		// The camera aims once the intro's fly-through has handed it to the follow.
		Engine.Run(4f);
		Assert.Equal(Obj("Enemy1"), TurretAimScript.getTargettedShip());
		Assert.True(Quaternion.Angle(Obj("Turret1").transform.rotation, Quaternion.LookRotation(Obj("Enemy1").transform.position - Obj("Turret1").transform.position)) < 1f);

		Input.SetKey(KeyCode.D, true);
		Engine.Run(1f);
		Input.SetKey(KeyCode.D, false);
		Assert.InRange(Obj("Turret").transform.eulerAngles.y, 20f, 30f);
		// Turning by key releases the locked ship. The heading is now 20 to 30 degrees, so the
		// plain subtraction below does not wrap past 0.
		Assert.Null(TurretAimScript.getTargettedShip());

		bool leftDone = false;
		// OnLeftDone is set on the type, not on an instance, and must fire during the drag that
		// follows.
		Tank3DTurretRotationMonitor.OnLeftDone = () => leftDone = true;
		new GameObject("Monitor").AddComponent<Tank3DTurretRotationMonitor>();
		float heading = Obj("Turret").transform.eulerAngles.y;
		Touch(1000, 300, TouchPhase.Began);
		// Dragging 300 pixels left, from x 1000 to 700, must turn the turret more than 0.4 degrees
		// left.
		Touch(700, 300, TouchPhase.Moved);
		Input.SetTouches();
		Assert.True(leftDone);
		Assert.True(Obj("Turret").transform.eulerAngles.y < heading - 0.4f);

		GameObject plane = new GameObject("Plane");
		plane.tag = Constants.TANK3D_TAG_AIRATTACK;
		// Places the plane 50 units straight ahead of the main camera.
		plane.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 50;
		plane.AddComponent<MeshRenderer>();
		// Runs UpdateList before the frame, so the plane just made is among the targets checked.
		// The AimAir marker must then leave x -200.
		Find<TurretAimScript>().UpdateList();
		Engine.Step();
		Assert.NotEqual(-200f, GameObject.FindWithTag("AimAir").transform.localPosition.x);
	}

	[Fact]
	public void TurretDragPassesToANewFingerOnceItsFingerIsCancelled()
	{
		Engine.Run(4f);
		Transform turret = Obj("Turret").transform;
		Touches((0, 1000, TouchPhase.Began), (1, 900, TouchPhase.Began));
		// Finger 0 starts the drag and is cancelled, while finger 1 rests at x 900.
		Touches((0, 1000, TouchPhase.Canceled), (1, 900, TouchPhase.Stationary));
		float heading = turret.eulerAngles.y;
		Touches((1, 900, TouchPhase.Stationary), (2, 1000, TouchPhase.Began));
		// Finger 2 moves from 1000 to 700 while finger 1 stays still. A left turn proves the drag
		// followed finger 2 and not the resting finger.
		Touches((1, 900, TouchPhase.Stationary), (2, 700, TouchPhase.Moved));
		Input.SetTouches();
		Assert.True(Mathf.DeltaAngle(heading, turret.eulerAngles.y) < -0.4f);
	}

	[Fact]
	public void FireButtonsLaunchOnlyOutsideTheirCooldowns()
	{
		Obj("fireBTN").SendMessage("OnClick");
		Engine.Run(0.3f);
		// One press has two guided rockets out within 0.3 s.
		Assert.Equal(2, All<GuidedRocketScript>().Length);
		Obj("fireBTN").SendMessage("OnClick");
		// This press falls inside the cooldown, so nothing is added. After 2 s every rocket is
		// gone and Enemy1 has been hit.
		Engine.Run(2f);
		Assert.Empty(All<GuidedRocketScript>());
		Assert.True(Health("Enemy1").health < 100);
		// At 2.3 s after the first shot, the reload sprite is 0.7 to 0.8 full. By 3.1 s the button
		// fires again.
		Assert.InRange(Obj("fireBTNReload").GetComponent<UISprite>().fillAmount, 0.7f, 0.8f);
		Engine.Run(0.8f);
		Obj("fireBTN").SendMessage("OnClick");
		Engine.Run(0.3f);
		Assert.Equal(2, All<GuidedRocketScript>().Length);

		Obj("fireGuidedBTN").SendMessage("OnClick");
		Obj("fireGuidedBTN").SendMessage("OnClick");
		Engine.Run(0.3f);
		// Filtering on homingMissile leaves out the two fireBTN rockets that may still be in
		// flight.
		Assert.Equal(2, Array.FindAll(All<GuidedRocketScript>(), r => r.homingMissile != null).Length);

		Obj("AircraftBTN").SendMessage("OnClick");
		Obj("AircraftBTN").SendMessage("OnClick");
		Engine.Step();
		Assert.Equal(3, All<AirStrikeJet>().Length);

		Camera camera = Camera.main;
		float fieldOfView = camera.fieldOfView;
		Obj("ZoomButton").SendMessage("OnClick");
		// Zoom takes effect without a frame step. The second press restores the field of view read
		// before the first.
		Assert.Equal(20f, camera.fieldOfView);
		Obj("ZoomButton").SendMessage("OnClick");
		Assert.Equal(fieldOfView, camera.fieldOfView);
	}

	[Fact]
	public void KillsPayTheirRewardSinkTheShipAndAreRemoved()
	{
		// Both totals start at zero, so the reward can be asserted exactly.
		Constants.currentCash = 0;
		Constants.currentCoin = 0;
		HealthController enemy = Health("Enemy1");
		Vector3 position = enemy.transform.position;
		GameObject slider = enemy.HealthBarSlider;
		enemy.getHitWithDamage(40);
		// Health starts at 100, so 40 damage leaves 60 and the slider reads 0.6, checked to 3
		// decimals.
		Assert.Equal(0.6f, slider.GetComponent<UISlider>().value, 3);
		enemy.getHitWithDamage(60);
		Engine.Run(0.3f);
		// The kill pays 700 cash and 1 coin.
		Assert.Equal(700, Constants.currentCash);
		Assert.Equal(1, Constants.currentCoin);
		// The sinking's explosion and the blast of the effects manager.
		Assert.Equal(2, Array.FindAll(All<ParticleSystem>(), p => p.name == "Explosion(Clone)" && p.transform.position == position).Length);
		// A Unity object is false once destroyed. The health bar goes at once and the AI
		// controller is removed, while the hull itself is gone within 5 more seconds.
		Assert.False(slider);
		Assert.Null(enemy.GetComponentInChildren<AIController>());
		Engine.Run(5f);
		Assert.False(enemy);

		Health("PlayerShip").getHitWithDamage(1000);
		Engine.Run(0.3f);
		// The player's own death pays nothing, so cash stays at 700.
		Assert.Equal(700, Constants.currentCash);
		Assert.True(Find<PlayerScript>().isPlayerDead());
	}

	[Fact]
	public void HealthScriptDrawsItsShareOfTheBar()
	{
		// Constants is static and outlives each test instance, so the flag is set here explicitly.
		Constants.isGameOver = false;
		Obj("OldTarget").GetComponent<HealthScript>().setHealth(0.5f);
		Engine.Step();
		// At 0.5 health, a DrawTexture call 14 wide must appear in the GUI calls of that frame.
		Assert.Contains(GUI.Calls, c => c.control == "DrawTexture" && c.position.width == 14f);
	}

	[Fact]
	public void HelpIsCalledFromTheUnitsBatchOrItsHelpBatch()
	{
		AIController caller = Obj("Enemy1").GetComponentInChildren<AIController>();
		AIController sameBatch = Obj("Enemy2").GetComponentInChildren<AIController>();
		AIController otherBatch = Obj("Enemy3").GetComponentInChildren<AIController>();
		// Enemy1 may call for help. Enemy2 in its batch may answer, and so may Enemy3, which is
		// moved to batch 2.
		caller.canCallForHelp = sameBatch.canGoForHelp = otherBatch.canGoForHelp = true;
		otherBatch.batchId = 2;
		// An aircraft may have no AI controller; the call passes it by.
		new GameObject("Plane").tag = Constants.TANK3D_TAG_AIRATTACK;
		Vector3 player = Obj("PlayerShip").transform.position + Vector3.forward;
		// Moving the player one unit gives a position no agent is already headed for. A
		// destination equal to it proves that a helper was sent.
		Obj("PlayerShip").transform.position = player;

		Health("Enemy1").getHitWithDamage(50);
		Assert.NotEqual(player, Obj("Enemy2").GetComponent<NavMeshAgent>().destination);
		Health("Enemy1").getHitWithDamage(25);
		// After 50 damage no help is called yet. After 75 damage Enemy2 is sent to the player, but
		// Enemy3 in the other batch is not.
		Assert.Equal(player, Obj("Enemy2").GetComponent<NavMeshAgent>().destination);
		Assert.NotEqual(player, Obj("Enemy3").GetComponent<NavMeshAgent>().destination);

		caller.helperIsDifferentBatch = true;
		caller.batchIdForHelp = 2;
		Health("Enemy1").getHitWithDamage(25);
		// Pointing the caller at batch 2 makes the next hit send Enemy3 as well.
		Assert.Equal(player, Obj("Enemy3").GetComponent<NavMeshAgent>().destination);
	}

	[Fact]
	public void GuidedMissilesTakeTheNearestVisibleShipInRange()
	{
		Obj("SAM").SetActive(false);
		Obj("fireGuidedBTN").SendMessage("OnClick");
		Engine.Run(1.5f);
		// After 1.5 s only Enemy1 has lost health, so the missile went for it and not for Enemy2
		// or Enemy3.
		Assert.True(Health("Enemy1").health < 100);
		Assert.Equal(100f, Health("Enemy2").health);
		Assert.Equal(100f, Health("Enemy3").health);
	}

	[Fact]
	public void EnemyShipsOpenFireWhenThePlayerComesNear()
	{
		Obj("SAM").SetActive(false);
		Engine.Run(1f);
		// At its starting spot the player draws no fire for a second.
		Assert.Empty(All<ShipRocketScript>());
		Obj("PlayerShip").transform.position = new Vector3(0, 0, 20);
		Engine.Run(0.1f);
		// At (0,0,20) the player is close enough that a single ship rocket appears within 0.1 s.
		ShipRocketScript rocket = Assert.Single(All<ShipRocketScript>());
		Engine.Run(8f);
		// That one rocket costs the player 5 of its 100 health.
		Assert.Equal(95f, Health("PlayerShip").health);
		// The player's hit sends the rocket back to PoolHandler's pool.
		Assert.True(rocket && !rocket.gameObject.activeSelf);
	}

	[Fact]
	public void TheSamSurfacesFiresWithEachCannonInTurnDivesAndComesBack()
	{
		Transform sam = Obj("SAM").transform;
		Tank3DSAMCannon[] cannons = sam.GetComponentsInChildren<Tank3DSAMCannon>();
		// The SAM starts below -4.5 and reaches y 0 by 1.6 s, with only the first cannon on.
		Assert.True(sam.position.y < -4.5f);
		Engine.Run(1.6f);
		Assert.Equal(0f, sam.position.y, 1);
		Assert.True(cannons[0].enabled && !cannons[1].enabled);
		Engine.Run(1.2f);
		// By 2.8 s the warning disc shows. By 6.8 s the second cannon has the turn and the player
		// has been hit.
		Assert.True(Obj("WarningDisc").activeSelf);
		Engine.Run(4f);
		Assert.True(!cannons[0].enabled && cannons[1].enabled);
		Assert.True(Health("PlayerShip").health < 100);
		Engine.Run(2.5f);
		// By 9.3 s the SAM is back at -5 with both cannons off.
		Assert.Equal(-5f, sam.position.y, 1);
		Assert.True(!cannons[0].enabled && !cannons[1].enabled);
		// Idle under water for 10 s: coarse frames do.
		float frame = Engine.FrameTime;
		Engine.FrameTime = 0.1f;
		Engine.Run(10f);
		// FrameTime is a static of Engine, so it is put back for later tests.
		Engine.FrameTime = frame;
		Assert.True(sam.position.y > -4.5f);
	}

	[Fact]
	public void AirStrikeDropsBombsAsTheJetCrossesThePlayerAndCompletes()
	{
		bool completed = false;
		Action done = () => completed = true;
		// The event is static, so the handler is removed before the test ends to keep it from
		// firing in later tests.
		AirStrikeScript.OnAirstrikeComplete += done;
		GameObject jet = Obj("StrikeJet");
		// At 2 units a frame the jet never comes within 0.2 of the player's z.
		jet.transform.position = new Vector3(0, 30, -151.1f);
		// An enemy under the player takes the damage of each bomb whose explosion touches it.
		HealthController enemy = Health("Enemy1");
		enemy.transform.position = Vector3.zero;
		AirStrikeScript strike = Find<AirStrikeScript>();
		strike.setPowerDetails();
		strike.launchStrike();
		Engine.Run(1.6f);
		// By 1.6 s after launch, all ten bombs have been dropped.
		Assert.Equal(10, All<AirStrikeBomb>().Length);
		Engine.Run(1f);
		Assert.All(All<AirStrikeBomb>(), b => Assert.InRange(b.transform.position.y, -1.5f, 1.5f));
		Assert.True(enemy.health < 100);
		// The enemy's loss is a whole multiple of AIRSTRIKE_DAMAGE. For example, two bombs
		// reaching it take 2 × AIRSTRIKE_DAMAGE.
		Assert.Equal(0, (100 - enemy.health) % Constants.AIRSTRIKE_DAMAGE);
		// At 2.6 s the strike is not complete. By 6.6 s the event has fired, the jet is inactive
		// and no bombs remain.
		Assert.False(completed);
		Engine.Run(4f);
		AirStrikeScript.OnAirstrikeComplete -= done;
		Assert.True(completed);
		Assert.False(jet.activeSelf);
		Assert.Empty(All<AirStrikeBomb>());
	}

	[Fact]
	public void OlderWeaponsShootAsTheyWereWritten()
	{
		Canon follow = Obj("OldCanon").GetComponent<Canon>();
		follow.setFire(follow.transform);
		Engine.Run(0.9f);
		// Nothing has fired by 0.9 s. By 3.9 s OldTarget has been hit.
		Assert.Empty(All<Bullet>());
		Engine.Run(3f);
		Assert.True(Health("OldTarget").health < 100);

		Canon enemy = Obj("OldEnemyCanon").GetComponent<Canon>();
		enemy.setFire(enemy.transform);
		Engine.Run(0.9f);
		Assert.Empty(All<Bullet>());
		Engine.Run(0.5f);
		// The enemy cannon also waits past 0.9 s, then has two bullets out by 1.4 s. After
		// stopCPUFire the count stays at two.
		Assert.Equal(2, All<Bullet>().Length);
		enemy.stopCPUFire();
		Engine.Run(0.5f);
		Assert.Equal(2, All<Bullet>().Length);

		Input.mousePosition = new Vector3(900, 200, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		// One frame of the left mouse button at (900, 200) adds two more bullets, for four in all.
		Assert.Equal(4, All<Bullet>().Length);

		Vector3 start = Obj("PlayerRocket").transform.position;
		Obj("PlayerRocket").GetComponent<PlayerRocketScript>().fire(10, -30);
		oldRocketScript rocket = PoolHandler.Instance.getRocket(new Vector3(-60, 0, -30));
		rocket.fire(10);
		Engine.Run(1f);
		// The homing rocket must close in on OldTarget by more than 10 units within the second.
		Assert.True(Vector3.Distance(Obj("PlayerRocket").transform.position, Obj("OldTarget").transform.position) < Vector3.Distance(start, Obj("OldTarget").transform.position) - 10f);
		// The pooled rocket starts at z -30 and is near -10 after one second, 20 units on. The
		// check rounds to whole units.
		Assert.Equal(-10f, rocket.transform.position.z, 0);

		// With its target gone and no enemy left, the homing rocket is removed.
		GameObject homing = Obj("PlayerRocket");
		UnityEngine.Object.Destroy(Obj("OldTarget"));
		Engine.Run(0.1f);
		Assert.False(homing);
	}

	[Fact]
	public void ASamCannonFiresOneShotAtATimeAndAllStopWhenThePlayerLeaves()
	{
		Tank3DSAMCannon[] cannons = Obj("SAM").GetComponentsInChildren<Tank3DSAMCannon>();
		// Switching the first cannon on by hand has one enemy guided rocket out within 0.2 s.
		cannons[0].enabled = true;
		Engine.Run(0.2f);
		GuidedRocketScriptEnemy first = Assert.Single(All<GuidedRocketScriptEnemy>());
		// Switched off and on again while its shot still climbs: the shot goes on alone, and its
		// fire effect is removed.
		cannons[0].enabled = false;
		Engine.Step();
		cannons[0].enabled = true;
		Engine.Step();
		float y = first.transform.position.y;
		Engine.Run(0.4f);
		Assert.Single(All<GuidedRocketScriptEnemy>());
		// After the cannon is switched off and on, still only one shot exists. That shot climbs 7
		// to 9 units in 0.4 s.
		Assert.InRange(first.transform.position.y - y, 7f, 9f);
		Engine.Run(0.7f);
		Assert.Null(GameObject.Find("CannonFlash(Clone)"));

		// The player leaves while the second cannon has the turn: both are switched off.
		for (int i = 0; i < 500 && !cannons[1].enabled; i++)
			Engine.Step();
		// The loop steps at most 500 frames until the second cannon has its turn. The player is
		// then moved far off.
		Obj("PlayerShip").transform.position = new Vector3(0, 0, -200);
		Engine.Run(0.1f);
		// Within 0.1 s of the player leaving, both cannons are off.
		Assert.True(!cannons[0].enabled && !cannons[1].enabled);
	}
}
