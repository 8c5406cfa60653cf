/*
 * Checks that EditModeSnap moves its object onto its grid on the first host step, and that a later
 * step leaves a reset position unchanged.
 */
using UnityEngine;
using Xunit;

public class EditModeSnapTests : SceneTest {

	[Fact]
	public void SnapsToItsGridInEditModeOnly() {
		GameObject block = new GameObject("block");
		block.transform.position = new Vector3(1.3f, 2.5f, 7);
		Host.Fill(block.AddComponent<EditModeSnap>(), ("snapOffsetX", 0.1f), ("snapOffsetY", -0.2f), ("depth", 2f),
			("snapValueY", 2f), ("SnapValueScale", 0.5f));

		Host.Step();
		Assert.Equal(new Vector3(1.1f, 2.8f, 2), block.transform.position);

		block.transform.position = new Vector3(1.3f, 2.5f, 7);
		Host.Step();
		Assert.Equal(new Vector3(1.3f, 2.5f, 7), block.transform.position);
	}
}
