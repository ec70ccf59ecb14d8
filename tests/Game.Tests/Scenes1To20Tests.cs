using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // E1-E20: the location scenes Scene1 to Scene20, each started on its level root inside the "User Interface".
    public class Scenes1To20Tests
    {
        [Fact]
        public void E1_Scene1_CutterOnTheSeatbeltLeadsToScene2()
        {
            Host.Start();
            var player = Rig.Player();
            player.lastScene = "Scene 1";
            player.tutoDone = Enumerable.Repeat(true, 14).ToArray();
            player.itemState.cutter.itemState = ItemState.Obtained;
            player.itemState.cutter.useFor = "Seatbelt";
            player.itemCollected = "item_cutter";
            _GameSaveLoad.Save();
            Rig.Items("item_cutter");

            var scene = Rig.Scene<Scene1>("Scene 1", s =>
            {
                Rig.Array<UIButton>(s, "nextLocation", 1, i => "Left Location");
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp Seatbelt");
                Rig.Array<UIButton>(s, "closePopUp", 1, i => "Close PopUp");
                foreach (string n in new[] { "Close Hand", "Paper Close", "Paper Open", "Open Hand" }) Host.Add<UIButton>(n, s.gameObject);
                GameObject manager = Host.Object("PopUp Seatbelt Manager", s.gameObject);
                manager.Add<UIPanelManager>();
                GameObject panel = Host.Object("PopUp Seatbelt Panel", manager);
                panel.Add<UIPanel>();
                Host.Add<UIButtonMelvato>("Seatbelt", panel).gameObject.Add<BoxCollider>();
                GameObject cutter = Host.Object("AnimCutter", panel);
                cutter.Add<UIButton>();
                cutter.Add<Animation>();
                Host.Add<UIButton>("Seatbelt Open", panel);
            });
            Host.Run(2f);

            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            UserInterface ui = GameObject.Find("InterfaceController").GetComponent<UserInterface>();
            Assert.Single(ui.itemCollected);
            Host.Drop(ui.itemCollected[0], GameObject.Find("Seatbelt"));
            Host.Run(1f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.cutter.itemState);
            Host.Run(3f);
            Host.Click(scene.closePopUp[0]);
            Host.Run(3f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 2" }, Host.Levels);
        }
    }
}
