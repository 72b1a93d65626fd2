/*
 * Tests for the two bought power-ups in City1, the rocket blaster and the bubble shield, plus a
 * TestBubble that carries the copter and the PowerUpManager. Each power-up test sets the shop
 * item's purchased flag before Load so the scene starts with the item owned. It then drives timed
 * input and checks parents, positions, renderers and the flag. The shield tests also show that
 * using the shield up or finishing the landing clears the purchase.
 */
using System.Linq;
using DallaVo;
using UnityEngine;
using Xunit;

public class PowerUpTests : GameTest
{
	[Fact]
	public void TheBoughtBlasterFiresLeftThenRightAndItsRocketsDestroyWhatTheyMeet()
	{
		// The flag must be set before Load; the unbought test below shows the button and rockets
		// stay hidden without it.
		ShopController.Instance.purchasedItem("BaddieBlaster").purchased = true;
		Load("City1");
		GameObject container = Find("GameContainer");
		GameObject crate = Scenes.Make("Crate", container);
		Thing("CrateBody", "Obsticle", crate, 0, 4.5f, 14, 4);
		GameObject baddie = Thing("Baddie", "Enemy", container, 0, 4.5f, 22, 4);
		GameObject left = Find("LeftRocket"), right = Find("RightRocket");
		// The first blaster press sends only the left rocket off its parent, while the right one
		// stays attached.
		Do("wait 0.5", "hold space 0.6", "hold space BaddieBlaster 0.1");
		Assert.Null(left.transform.parent);
		Assert.NotNull(right.transform.parent);
		// More than one unit ahead of the copter in z shows the left rocket flew forward rather
		// than just dropping off.
		Assert.True(left.transform.position.z > Copter.transform.position.z + 1);
		Do("hold space 0.2", "hold space BaddieBlaster 0.1");
		Assert.Null(right.transform.parent);
		// After the second shot the button is disabled, so the blaster holds two rockets.
		Assert.False(Find("BaddieBlaster").activeSelf);
		Do("hold space 0.6");
		// Unity's bool conversion makes destroyed objects false, so this checks that the crate,
		// the baddie and both rockets are all gone, while the container and the copter remain.
		Assert.False(crate || baddie || left || right);
		Assert.True(container);
		Assert.True(Copter.GetAlive());
	}

	[Fact]
	public void AnUnboughtBlasterHidesItsButtonAndRockets()
	{
		Load("City1");
		Frame();
		Frame();
		Assert.Null(GameObject.FindGameObjectWithTag("BlasterButton"));
		Assert.False(Find("LeftRocket").renderer.enabled || Find("RightRocket").renderer.enabled);
		Assert.False(Find("BubbleShieldButton").activeSelf);
	}

	[Fact]
	public void TheBoughtShieldIsRaisedOnceItsFacePushesBackAndPutsOutAFlamePipe()
	{
		ShopController.Instance.purchasedItem("BubbleShield").purchased = true;
		Load("City1");
		GameObject pipe = Thing("Pipe", "FlamePipe", Find("GameContainer"), 0, 4.5f, 12, 4);
		// The flame pipe is built by hand: a FlamePipe whose m_flameParticle child carries a
		// ParticleEmitter.
		Scenes.Add<ParticleEmitter>(Scenes.Add<FlamePipe>(pipe).m_flameParticle = Scenes.Make("Flame", pipe));
		Do("wait 0.5", "hold space 0.6", "hold space BubbleShieldButton 0.1");
		BubbleShield shield = Find("BubbleShield(Clone)").GetComponent<BubbleShield>();
		Assert.True(shield.GetShieldActive() && Copter.GetBubbleActive() && shield.renderer.enabled);
		float z = 0;
		// Each block of six steps has three 0.1 s waits and three 0.1 s holds, which keeps the
		// copter near the pipe's height. The loop ends once the pipe's collider is disabled, or
		// after 60 steps (6 s), and z holds the copter's position from the step before.
		for (int i = 0; i < 60 && pipe.collider.enabled; i++)
		{
			z = Copter.transform.position.z;
			Do(i % 6 < 3 ? "wait 0.1" : "hold space 0.1");
		}
		Assert.False(pipe.collider.enabled);
		// Gaining less than 0.2 in z since the last step shows the shield pushed the copter back
		// instead of letting it pass.
		Assert.True(Copter.transform.position.z < z + 0.2f);
		Assert.True(Copter.GetAlive());
		Assert.Null(Find("FireSmoke(Clone)"));
		// 26 direct hits use the shield up. Afterwards the bubble is hidden, the purchase is
		// cleared and pressing the button no longer raises it.
		for (int i = 0; i < 26; i++)
			shield.BubbleShieldHit();
		Frame();
		Assert.False(shield.GetShieldActive() || Copter.GetBubbleActive() || shield.renderer.enabled);
		Assert.False(ShopController.Instance.purchasedItem("BubbleShield").purchased);
		Do("hold space BubbleShieldButton 0.1");
		Assert.False(shield.GetShieldActive());
	}

	[Fact]
	public void TheShieldIsSpentWhenTheLandingEnds()
	{
		ShopController.Instance.purchasedItem("BubbleShield").purchased = true;
		Load("City1");
		Do("wait 0.5", "hold space 0.6", "hold space BubbleShieldButton 0.1");
		// Hovering for 7 and then waiting 4 lets the landing finish, which ends the bubble and
		// spends the purchase.
		Hover(7);
		Do("wait 4");
		Assert.False(Copter.GetBubbleActive());
		Assert.False(ShopController.Instance.purchasedItem("BubbleShield").purchased);
		Assert.Equal("WinPanal", Panel());
	}

	[Fact]
	public void TheTestBubbleCarriesTheCopterAfterACollisionAndLetsGoWhenLandingStarts()
	{
		Load("City1");
		// The bubble is a child of Player with the Bubble tag, a gravity-free Rigidbody and a box
		// collider.
		GameObject bubble = Scenes.Make("TestBubble", Find("Player"));
		bubble.tag = "Bubble";
		Scenes.Add<Rigidbody>(bubble).useGravity = false;
		Scenes.Box(bubble);
		Scenes.Add<TestBubble>(bubble);
		Do("wait 0.5");
		// While it is carried, the copter is the bubble's child and kinematic, and the z match to
		// 3 places shows the two move together.
		Assert.Equal(bubble.transform, Copter.transform.parent);
		Assert.True(Copter.rigidbody.isKinematic);
		Hover(2);
		Assert.True(Copter.transform.position.z > 5);
		Assert.Equal(bubble.transform.position.z, Copter.transform.position.z, 3);
		Hover(4);
		// When landing starts the parenting reverses: the bubble hangs from the copter, and the
		// copter is no longer kinematic.
		Assert.True(Copter.GetLandingStarted());
		Assert.Null(Copter.transform.parent);
		Assert.Equal(Copter.transform, bubble.transform.parent);
		Assert.False(Copter.rigidbody.isKinematic);
	}

	[Fact]
	public void PowerUpManagerStartsUnderItsParent()
	{
		// Only printed output is checked here: starting the manager prints its parent's name,
		// Pickups.
		Scenes.Add<PowerUpManager>(Scenes.Make("PowerUps", Scenes.Make("Pickups")));
		Assert.Contains("Pickups", Printed(Frame));
	}
}
