/*
 * Exercises TextForTargets, Text_Up and TextUPtween on bare objects, without Player's scenes. The
 * constructor, which xUnit runs before each test, resets the static world and adds the camera at z
 * -10 that the viewport arithmetic uses.
 */
using UnityEngine;
using Xunit;

public class TextTests {
	public TextTests () {
		EngineHost.Reset(null, null);
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	static GUIText NewText (float x, float y) {
		GUIText text = new GameObject("Text").AddComponent<GUIText>();
		text.transform.localPosition = new Vector3(x, y, 0);
		return text;
	}

	static void Near (float expected, float actual) { Assert.Equal(expected, actual, 0.001f); }

	[Fact]
	public void SetPanelPosShiftsThePanelForOneToFiveGoalsOnly () {
		TextForTargets targets = new GameObject("Targets").AddComponent<TextForTargets>();
		targets.PanelObj = new GameObject("Panel");
		targets.PanelObj.transform.localPosition = new Vector3(1, 2, 3);
		// Panel x for one to five goals; y and z keep their values.
		float[] xs = { 0.16f, 0.129f, 0.09f, 0.04f, 0 };
		for (int count = 1; count <= 5; count++) {
			targets.SetPanelPos(count);
			Assert.Equal(new Vector3(xs[count - 1], 2, 3), targets.PanelObj.transform.localPosition);
		}
		targets.SetPanelPos(6);
		Assert.Equal(new Vector3(0, 2, 3), targets.PanelObj.transform.localPosition);
	}

	[Fact]
	public void LoadText3SetsTheThirdGoalAndTintsItsPanel () {
		TextForTargets targets = new GameObject("Targets").AddComponent<TextForTargets>();
		targets.Text_Targets = new[] { NewText(0, 0), NewText(0, 0), NewText(0, 0) };
		targets.Tex_Panels = new GUITexture[3];
		for (int i = 0; i < 3; i++) targets.Tex_Panels[i] = new GameObject("Panel").AddComponent<GUITexture>();
		targets.LoadText3("3 stars");
		Assert.Equal("3 stars", targets.Text_Targets[2].text);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), targets.Tex_Panels[2].color);
		Assert.Null(targets.Text_Targets[1].text);
	}

	[Fact]
	public void TextUpShowsThePointsAtTheSourceRisingAndFading () {
		GUIText up = NewText(0, 0);
		Text_Up script = up.gameObject.AddComponent<Text_Up>();
		script.TextUp(NewText(0.3f, 0.5f), 5);
		Assert.Equal("+5", up.text);
		Assert.Equal(new Vector3(0.3f, 0.5f, 50), up.transform.position);
		EngineHost.Run(1.2f);
		// Over 1.2 s the text rises from 0.5 to 0.555 and fades fully out.
		Near(0.555f, up.transform.position.y);
		Near(0, up.color.a);
		// A null source changes nothing: the text keeps +5.
		script.TextUp(null, 9);
		Assert.Equal("+5", up.text);
	}

	[Fact]
	public void TextUpClonesShowAtTheViewportPointOfAWorldPoint () {
		Text_Up script = new GameObject("Score").AddComponent<Text_Up>();
		script.MainText = NewText(0, 0).gameObject;
		script.MainText.SetActive(false);
		script.MainText2 = NewText(0, 0).gameObject;
		GUIText source = NewText(0, 0);
		script.TextUpClone(source, 7, new Vector3(0, 0, 0));
		GUIText clone = script.Clone.GetComponent<GUIText>();
		Assert.True(script.Clone.activeSelf);
		Assert.Equal("+7", clone.text);
		// World (0, 0, 0) is the camera's centre, viewport (0.5, 0.5), at depth 0 - (-10) = 10;
		// the font size is 1080 / 35 = 30 by integer division.
		Assert.Equal(new Vector3(0.5f, 0.5f, 10), clone.transform.position);
		Assert.Equal(1080 / 35, clone.fontSize);
		Assert.NotSame(script.MainText, script.Clone);
		script.TextUpClone2(source, 7, new Vector3(0, 0, 0));
		Assert.Equal("+1", script.Clone2.GetComponent<GUIText>().text);
	}

	[Fact]
	public void TextUPtweenRisesOrMovesToItsPointAndIsDestroyed () {
		GUIText first = NewText(0.2f, 0.3f);
		first.gameObject.AddComponent<TextUPtween>().Is_Pos1 = true;
		GUIText second = NewText(0.2f, 0.3f);
		second.gameObject.AddComponent<TextUPtween>().Is_Pos2 = true;
		EngineHost.Run(1.6f);
		// By 1.6 s the first text has risen from 0.3 to 0.8 and faded; the second has moved to
		// (0.405, 0.925).
		Near(0.8f, first.transform.localPosition.y);
		Near(0, first.color.a);
		Near(0.405f, second.transform.localPosition.x);
		Near(0.925f, second.transform.localPosition.y);
		EngineHost.Run(3.5f);
		// Object's implicit bool is false once destroyed, so both are gone by 5.1 s.
		Assert.False(first.gameObject);
		Assert.False(second.gameObject);
	}
}
