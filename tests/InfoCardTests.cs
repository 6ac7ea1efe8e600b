using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InfoCardTests {
	[Fact]
	public void CardRelabelsZombiesAndToolsAndBandsSpeeds() {
		Engine.Reset();
		var card = new GameObject("card").AddComponent<GameObjectInfoController>();
		Text Label() => new GameObject("text").AddComponent<Text>();
		card.image = new GameObject("image").AddComponent<Image>();
		card.itemName = Label(); card.itemHpOrDamage = Label(); card.itemSpeedOrDuration = Label();
		card.itemGold = Label(); card.itemDescription = Label();
		var data = new GameObject("data").AddComponent<DataManager>();

		card.getAndShowInfo(data.getItemById(true, 2, 0));
		Assert.Equal(new[] { "WAR ZOMBIE", "HP: 3", "Speed: Fast", "Gold raise: 2", "This zombie is stronger" },
			new[] { card.itemName.text, card.itemHpOrDamage.text, card.itemSpeedOrDuration.text, card.itemGold.text, card.itemDescription.text });
		var bands = new System.Collections.Generic.Dictionary<int, string> { [4] = "Slow", [1] = "Normal", [3] = "Very fast" };
		foreach (var band in bands) {
			card.getAndShowInfo(data.getItemById(true, band.Key, 0));
			Assert.Equal("Speed: " + band.Value, card.itemSpeedOrDuration.text);
		}

		card.getAndShowInfo(data.getItemById(false, 201, 0));
		Assert.Equal(new[] { "BOMB", "Damage: 3", "Duration:1", "Gold spent: 10" },
			new[] { card.itemName.text, card.itemHpOrDamage.text, card.itemSpeedOrDuration.text, card.itemGold.text });
	}
}
