/*
 * Checks that CharacterMotion turns the character to match the sign of the Horizontal axis, and
 * that it sets the animator's Forward value.
 */
using UnityEngine;
using Xunit;

public class CharacterMotionTests
{
    [Fact]
    public void FacesTheWayTheHorizontalAxisPoints()
    {
        StandIn.Reset();
        var character = new GameObject("Character");
        Animator animator = character.AddComponent<Animator>();
        character.AddComponent<CharacterMotion>();

        Input.SetAxis("Horizontal", -1f);
        StandIn.Frame();
        // An axis of -1 gives a y angle of 180; Forward is 1 even though the axis is negative.
        Assert.Equal(180f, character.transform.localEulerAngles.y, 0.01f);
        Assert.Equal(1f, animator.GetFloat("Forward"));

        Input.SetAxis("Horizontal", 1f);
        StandIn.Frame();
        Assert.Equal(0f, character.transform.localEulerAngles.y, 0.01f);
    }
}
