/*
 * Unit tests for the SVGImporter helpers: filling a new array, forwarding cameras before they
 * render, setters that report whether anything changed, and finding a delegate among those
 * combined into another. The empty Nothing overloads supply one method for each Action arity, from
 * no arguments to four.
 */
using System;
using System.Collections.Generic;
using SVGImporter.Utils;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	/// <summary>
	/// Delegates made separately from the same static method compare equal, and the registration
	/// checks rely on that.
	/// </summary>
	static void Nothing() {}
	static void Something() {}
	static void Nothing<T>(T a) {}
	static void Nothing<T1, T2>(T1 a, T2 b) {}
	static void Nothing<T1, T2, T3>(T1 a, T2 b, T3 c) {}
	static void Nothing<T1, T2, T3, T4>(T1 a, T2 b, T3 c, T4 d) {}

	[Fact]
	public void PreinitializedArrayHoldsTheValueInEverySlot() {
		Assert.Equal(new[] { 7, 7, 7 }, SVGArrayUtils.CreatePreinitializedArray(7, 3));
	}

	[Fact]
	public void EveryCameraForwardsItselfOnceBeforeItRenders() {
		Host.Clear();
		Camera first = new GameObject("First").AddComponent<Camera>();
		Camera second = new GameObject("Second").AddComponent<Camera>();
		// Only the second camera carries an SVGCamera, yet both are expected, in list order, so
		// forwarding reaches every enabled camera; calling UpdateCameras twice must still report
		// each camera once.
		second.gameObject.AddComponent<SVGCamera>();
		new GameObject("No camera");
		List<Camera> rendered = new List<Camera>();
		SVGCamera.onPreRender = camera => rendered.Add(camera);
		SVGCamera.UpdateCameras();
		SVGCamera.UpdateCameras();
		Host.RunFrame(0.1f);
		// The callback is static, so it is cleared for the tests that follow.
		SVGCamera.onPreRender = null;
		Assert.Equal(new[] { first, second }, rendered);
	}

	[Fact]
	public void SettersStoreAndReportOnlyAChange() {
		Color color = new Color(1, 0, 0, 1);
		Assert.False(SVGPropertyUtility.SetColor(ref color, new Color(1, 0, 0, 1)));
		Assert.True(SVGPropertyUtility.SetColor(ref color, new Color(1, 0, 0, 0.5f)));
		Assert.Equal(0.5f, color.a);
		int number = 1;
		Assert.False(SVGPropertyUtility.SetStruct(ref number, 1));
		Assert.True(SVGPropertyUtility.SetStruct(ref number, 2));
		Assert.Equal(2, number);
		string text = null;
		Assert.False(SVGPropertyUtility.SetClass(ref text, null));
		Assert.True(SVGPropertyUtility.SetClass(ref text, "a"));
		// A new string equal to the stored one counts as no change, so SetClass compares by value
		// and not by reference.
		Assert.False(SVGPropertyUtility.SetClass(ref text, new string('a', 1)));
		Assert.True(SVGPropertyUtility.SetClass(ref text, null));
		Assert.Null(text);
	}

	[Fact]
	public void IsRegisteredFindsTheDelegateInTheInvocationList() {
		Action source = Something;
		source += Nothing;
		Assert.True(SVGDeleagate.IsRegistered(source, Nothing));
		// Removing Nothing leaves only Something in the list.
		Assert.False(SVGDeleagate.IsRegistered(source - Nothing, Nothing));
		Assert.False(SVGDeleagate.IsRegistered(null, Nothing));
		Assert.True(SVGDeleagate.IsRegistered<int>((Action<int>)Nothing, Nothing));
		Assert.True(SVGDeleagate.IsRegistered<int, int>((Action<int, int>)Nothing, Nothing));
		Assert.True(SVGDeleagate.IsRegistered<int, int, int>((Action<int, int, int>)Nothing, Nothing));
		Assert.True(SVGDeleagate.IsRegistered<int, int, int, int>((Action<int, int, int, int>)Nothing, Nothing));
		// A lambda is a different method, so it is not found even when its signature matches.
		Assert.False(SVGDeleagate.IsRegistered<int>((Action<int>)Nothing, a => {}));
		Assert.False(SVGDeleagate.IsRegistered<int, int>((Action<int, int>)Nothing, (a, b) => {}));
		Assert.False(SVGDeleagate.IsRegistered<int, int, int>((Action<int, int, int>)Nothing, (a, b, c) => {}));
		Assert.False(SVGDeleagate.IsRegistered<int, int, int, int>((Action<int, int, int, int>)Nothing, (a, b, c, d) => {}));
	}
}
