using UnityEngine;
using static GameScenes.RewardsParts;

/// <summary>
/// What the scenes held for the rewards beyond GameScenes: the game scene's blueprint and bullseye
/// pickups with the widgets they drive. Each object is filled while inactive and then shown, as a
/// scene load would wake it.
/// </summary>
public static class RewardsScenes
{
    /// <summary>Makes one prize of the list the only one drawn.</summary>
    public static Prize OnlyPrize(Prize[] prizes, int index)
    {
        for (int i = 0; i < prizes.Length; i++)
        {
            prizes[i].weight = i == index ? 1f : 0f;
        }
        return prizes[index];
    }

    static T Hidden<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static T Show<T>(T component) where T : Component
    {
        component.gameObject.SetActive(true);
        return component;
    }

    /// <summary>The blueprint card popup of the game scene.</summary>
    public static GUIBluePrintController BluePrintPanel()
    {
        GUIBluePrintController panel = Hidden<GUIBluePrintController>("pnBluePrint");
        panel.wdBluePrint = UIChild<UIWidget>(panel.gameObject, "wdBluePrint");
        Tween<TweenAlpha>(panel.wdBluePrint.gameObject);
        panel.wdContinue = UIChild<UIWidget>(panel.gameObject, "wdContinue");
        GUIWdBluePrintItem card = panel.guiWdBluePrintItem = UIChild<GUIWdBluePrintItem>(panel.wdBluePrint.gameObject, "wdBluePrintItem");
        card.boxCollider = card.gameObject.AddComponent<BoxCollider2D>();
        card.tweenRotationDown = Tween<TweenRotation>(card.gameObject);
        card.wdFaceUp = UIChild<UIWidget>(card.gameObject, "wdFaceUp");
        Tween<TweenScale>(card.wdFaceUp.gameObject);
        card.spIcon = UIChild<UISprite>(card.wdFaceUp.gameObject, "spIcon");
        card.spShadowWin = UIChild<UISprite>(card.gameObject, "spShadowWin");
        Tween<TweenScale>(card.spShadowWin.gameObject);
        card.lbName = UIChild<UILabel>(card.wdFaceUp.gameObject, "lbName");
        return Show(panel);
    }

    public static BluePrintSpawner BluePrintSpawner(int id)
    {
        BluePrintSpawner spawner = Hidden<BluePrintSpawner>("BluePrintSpawner_" + id);
        spawner.id = id;
        spawner.blueprintObject = UIChild(spawner.gameObject, "blueprint");
        spawner.bit = spawner.blueprintObject.AddComponent<BluePrintInfoTrigger>();
        spawner.bit.body = UIChild(spawner.blueprintObject, "body");
        spawner.bit.myCollider = spawner.blueprintObject.AddComponent<BoxCollider>();
        return Show(spawner);
    }

    public static BulleEyeSpawner BulleyeSpawner(int id)
    {
        BulleEyeSpawner spawner = Hidden<BulleEyeSpawner>("BulleyeSpawner_" + id);
        spawner.id = id;
        spawner.bulleyeObject = UIChild(spawner.gameObject, "bulleye");
        BulleyeInfoTrigger target = spawner.bit = spawner.bulleyeObject.AddComponent<BulleyeInfoTrigger>();
        target.body = UIChild(spawner.bulleyeObject, "body");
        target.myCollider = spawner.bulleyeObject.AddComponent<BoxCollider>();
        target.BronzeBulleye = UIChild(target.body, "Bronze");
        target.SilverBulleye = UIChild(target.body, "Silver");
        target.GoldBulleye = UIChild(target.body, "Gold");
        return Show(spawner);
    }

    /// <summary>The "+N" shown on the HUD for a target hit.</summary>
    public static GUIWdBulleyePickedEffect PickedEffect()
    {
        GUIWdBulleyePickedEffect effect = Hidden<GUIWdBulleyePickedEffect>("wdBulleyePickedEffect");
        effect.lbAmount = UIChild<UILabel>(effect.gameObject, "lbAmount");
        Tween<TweenAlpha>(effect.lbAmount.gameObject);
        Tween<TweenScale>(effect.lbAmount.gameObject);
        Tween<TweenPosition>(effect.lbAmount.gameObject);
        effect.spFade = UIChild<UISprite>(effect.gameObject, "spFade");
        return Show(effect);
    }

    /// <summary>The HUD's trunk widget.</summary>
    public static GUIWdCarTrunkGame TrunkWidget()
    {
        GUIWdCarTrunkGame trunk = Hidden<GUIWdCarTrunkGame>("wdCarTrunk");
        GameObject go = trunk.gameObject;
        trunk.lbInfo = UIChild<UILabel>(go, "lbInfo");
        Tween<TweenScale>(trunk.lbInfo.gameObject);
        trunk.lbCrono = UIChild<UILabel>(go, "lbCrono");
        trunk.wdTrunk = UIChild<UIWidget>(go, "wdTrunk");
        trunk.wdWaitingTrunk = UIChild<UIWidget>(go, "wdWaitingTrunk");
        trunk.fullTrunkAlfa = Tween<TweenAlpha>(UIChild(go, "wdFullCarTrunk"));
        trunk.fullTrunkPosition = Tween<TweenPosition>(trunk.fullTrunkAlfa.gameObject);
        trunk.fullTrunkScale = Tween<TweenScale>(trunk.fullTrunkAlfa.gameObject);
        trunk.fillBar = UIChild<UISprite>(go, "fillBar");
        trunk.spFillCompleted = UIChild<UISprite>(go, "spFillCompleted");
        return Show(trunk);
    }
}
