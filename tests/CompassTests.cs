/*
 * Drives the compass through Player and checks the heading text, the sensor notice, the reference
 * buttons, the clock, the language labels, the start layout, and the back key. Each test starts
 * with Player.Begin, which empties the object list and sets the static engine values again. Each
 * then runs frames and reads back text, positions, labels and flags.
 */
using System;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so these run one after another.
public class CompassTests {

	[Fact]
	public void HeadingTurnsDialToNegatedHeading () {
		Player.Begin ("English", 30, 1080, 1920);
		// 210 frames; a heading of 30 is expected to show as 330º.
		Player.Frames (3.5f);
		Assert.Equal ("330º", Player.Text ("TextDegree"));
	}

	[Fact]
	public void NoSensorInFirstSecondShowsNoticeForGood () {
		Player.Begin ("English", 0, 1080, 1920);
		Player.Frames (1.5f);
		// The heading stays 0 for the first 90 frames; changing it afterwards is expected to leave
		// the notice.
		Input.compass.magneticHeading = 30;
		Player.Frames (1);
		Assert.Equal ("Your device does not accept| direction sensors!", Player.Text ("TextDegree"));
		Assert.Equal (0.1f, Player.Mesh ("TextDegree").characterSize);
		Assert.Equal (-0.26f, Player.Mesh ("TextDegree").transform.position.y);
	}

	[Fact]
	public void ButtonPicksReferenceAndOtherTapsChangeNothing () {
		Player.Begin ("English", 30, 1080, 1920);
		Player.Frames (1.5f);
		Player.Tap ("W");
		Player.Frames (2);
		Player.Tap ("S");
		Player.Frames (3);
		// Compared to 3 decimals; the border is expected to sit under S at x -0.5.
		Assert.Equal (Player.X ("Button S"), Player.X ("Button Border"), 3);
		Assert.Equal ("150º", Player.Text ("TextDegree"));
		// This maps to world point (0, 4.375): x = (2 * 0.5 - 1) * 2.8125 and y = (2 * 1800 / 1920
		// - 1) * 5. No button box lies there, so nothing may change.
		Player.Click (new Vector3 (540, 1800, 0));
		Player.Frames (1);
		Assert.Equal (Player.X ("Button S"), Player.X ("Button Border"), 3);
		Assert.Equal ("150º", Player.Text ("TextDegree"));
	}

	[Fact]
	public void ClockShowsTwelveHourTime () {
		Player.Begin ("English", 30, 1080, 1920);
		Player.Frames (1.5f);
		Assert.Equal (DateTime.Now.ToString ("hh:mm"), Player.Text ("TextHours"));
		Assert.Equal (DateTime.Now.ToString ("tt"), Player.Text ("TextHours/TextAM"));
	}

	[Theory]
	[InlineData ("Russian", "C K 3 B", "Устройство не принимает| датчики направления!")]
	[InlineData ("German", "N S W O", "Ihr Gerät nicht akzeptieren| Richtungssensoren!")]
	[InlineData ("Dutch", "N S W E", "Your device does not accept| direction sensors!")]
	public void LanguageSetsLabelsAndNotice (string language, string labels, string notice) {
		Player.Begin (language, 0, 1080, 1920);
		Player.Frames (1.5f);
		Assert.Equal (labels, Player.Labels ());
		Assert.Equal (notice, Player.Text ("TextDegree"));
	}

	[Fact]
	public void StartLaysOutScreen () {
		Player.Begin ("English", 30, 1080, 1920);
		Assert.Equal (0.8975f, GameObject.Find ("Compass").transform.localScale.x, 4);
		Assert.Equal (-2.7f, GameObject.Find ("TextHours").transform.position.x, 3);
		Assert.Equal (4.99f, GameObject.Find ("TextHours").transform.position.y, 3);
		// After 54 frames the cover has not yet moved to x 999; after 66 it has.
		Player.Frames (0.9f);
		Assert.NotEqual (999, Player.X ("BlackScreen"));
		Player.Frames (0.2f);
		Assert.Equal (999, Player.X ("BlackScreen"));
	}

	[Fact]
	public void BackKeyClosesAdAndQuitsOnlyAfterFirstSecond () {
		Player.Begin ("English", 30, 1080, 1920);
		// The ad is already on after Start, before any frame runs.
		Assert.True (Player.AdOn ());
		Player.Press (KeyCode.Escape);
		Assert.False (Application.quitAsked);
		// The first Escape falls at time 1/60; the second at 62/60, past one second.
		Player.Frames (1);
		Player.Press (KeyCode.Escape);
		Assert.False (Player.AdOn ());
		Assert.True (Application.quitAsked);
	}
}
