/*
 * Tests the HUD against the player's state: the crosshair follows the kind of currentWeapon, and
 * the drink button trades one energetic in stock for full stamina.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class HudTests
{
    [Fact]
    public void TheCrosshairShowsOnlyWhileThePlayerHoldsARangedWeapon()
    {
        var scene = new Scene();
        var character = scene.player.GetComponent<ThirdPersonCharacter>();
        Engine.Run(1.1f);
        Assert.False(scene.crosshair.enabled);

        character.currentWeapon = scene.player.AddComponent<RangedWeapon>();
        Engine.Run(1);
        Assert.True(scene.crosshair.enabled);

        // A plain Weapon is not ranged, so the crosshair goes off again.
        character.currentWeapon = scene.player.AddComponent<Weapon>();
        Engine.Run(1);
        Assert.False(scene.crosshair.enabled);
    }

    [Fact]
    public void ADrinkRestoresStaminaOnlyWhenOneIsInStockAndStaminaIsLow()
    {
        var scene = new Scene();
        Engine.Run(0.1f);
        Scene.Tap(scene.drinkButton);
        // Stamina starts too high for a drink, so the tap is refused and the stock stays at 2.
        Assert.Equal(2, CharParameters.inst.InventarEnergetics);

        CharParameters.inst.tpc.staminaParam = 35;
        Scene.Tap(scene.drinkButton);
        Assert.Equal(100, CharParameters.inst.tpc.staminaParam);
        Assert.Equal(1, CharParameters.inst.InventarEnergetics);

        CharParameters.inst.InventarEnergetics = 0;
        CharParameters.inst.tpc.staminaParam = 35;
        Scene.Tap(scene.drinkButton);
        // With none in stock, a tap leaves low stamina as it was.
        Assert.Equal(35, CharParameters.inst.tpc.staminaParam);
    }
}
