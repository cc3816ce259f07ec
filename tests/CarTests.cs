/*
 * Drives the player's get-in and get-out cycle with a car. Each test builds a new Scene, places
 * the player, presses Submit and runs the clock, then checks the seat state, doors, cloak and exit
 * position. Being in the car is read from whether the player carries a CharSitInCarController, so
 * entry and exit can be told apart without the controller's states.
 */
using UnityEngine;
using Xunit;

// The stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CarTests
{
    /// <summary>
    /// Runs 6 after Submit, which the tests treat as enough for the whole entry, so callers can
    /// check seating at once; from a spot with no car in reach the player stays where placed.
    /// </summary>
    private static Scene Seated(Vector3 playerPosition)
    {
        var scene = new Scene();
        scene.player.transform.position = playerPosition;
        Engine.Press("Submit");
        Engine.Run(6);
        return scene;
    }

    private static bool InCar(Scene scene)
    {
        return scene.player.GetComponent<CharSitInCarController>() != null;
    }

    [Fact]
    public void SubmitSeatsThePlayerAndSubmitAgainGetsItOut()
    {
        var scene = Seated(new Vector3(-4, 0, 0));
        // A slow car, 0.5 a second, so the later Submit gives a plain exit, unlike the 3 and 6 of
        // the speed tests.
        scene.car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0.5f);
        Engine.Run(1);
        Assert.Equal(2, scene.player.GetComponent<CharSitInCarController>().CurState);
        Assert.True((scene.player.transform.position - scene.seats.DriverSeatPlace.position).sqrMagnitude < 1e-6f);
        Assert.False(scene.driverDoor.IsOpened);
        Assert.False(scene.cloak.GetComponent<Cloth>().enabled);

        Engine.Press("Submit");
        Engine.Run(2);
        Assert.False(InCar(scene));
        Assert.False(scene.driverDoor.IsOpened);
        Assert.True(scene.cloak.GetComponent<Cloth>().enabled);
    }

    [Fact]
    public void EnteringFromTheRightUsesThePassengerDoorAndClosesBoth()
    {
        var scene = new Scene();
        scene.player.transform.position = new Vector3(4, 0, 0);
        Engine.Press("Submit");
        Engine.Run(2.5f);
        Assert.True(scene.passengerDoor.IsOpened);
        // The open passenger door reads 270 degrees about y, and 0 once closed again.
        Assert.Equal(270, scene.passengerDoor.transform.localRotation.eulerAngles.y, 1);
        Assert.False(scene.driverDoor.IsOpened);

        Engine.Run(3);
        Assert.Equal(2, scene.player.GetComponent<CharSitInCarController>().CurState);
        Assert.False(scene.passengerDoor.IsOpened);
        Assert.Equal(0, scene.passengerDoor.transform.localRotation.eulerAngles.y, 1);
    }

    [Fact]
    public void LeavingAFastCarPushesThePlayerOutSidewaysWithTheCarsVelocity()
    {
        var scene = Seated(new Vector3(-4, 0, 0));
        var velocity = new Vector3(0, 0, 3);
        scene.car.GetComponent<Rigidbody>().velocity = velocity;
        Engine.Press("Submit");
        Engine.Run(1);
        Assert.True(InCar(scene));
        Engine.Run(1);

        Assert.False(InCar(scene));
        // -1.4 in the car's own x is 1.4 units out on the driver's side, the side the player
        // entered from at -4.
        Assert.Equal(-1.4f, scene.car.transform.InverseTransformPoint(scene.player.transform.position).x, 3);
        Assert.Equal(velocity, scene.player.GetComponent<Rigidbody>().velocity);
        Assert.True(scene.driverDoor.IsOpened);
    }

    [Fact]
    public void AboveFiveUnitsASecondTheExitStartsAtOnce()
    {
        var scene = Seated(new Vector3(-4, 0, 0));
        // 6 is above the five a second of the test's name, so the player is out within 0.6, where
        // at 3 the exit still takes more than 1.
        scene.car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 6);
        Engine.Press("Submit");
        Engine.Run(0.6f);
        Assert.False(InCar(scene));
    }

    [Fact]
    public void SubmitWithNoCarInReachChangesNothing()
    {
        var scene = Seated(new Vector3(-20, 0, 0));
        Assert.False(InCar(scene));
        Assert.Equal(new Vector3(-20, 0, 0), scene.player.transform.position);
    }
}
