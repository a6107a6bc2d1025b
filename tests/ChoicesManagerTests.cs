/*
 * Checks that ChoicesManager stores choices in PlayerPrefs under a name_card_two-digit key, and
 * that a reading of a card already answered marks the saved option.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ChoicesManagerTests
{
    [Fact]
    public void ASavedChoiceIsRememberedUnderItsTwoDigitKeyUntilReset()
    {
        FreshPrefs();
        // Choice 3 is stored as "_03", zero-padded to two digits.
        ChoicesManager.SaveChoice("Ana", "Sun", 3);

        Assert.True(ChoicesManager.ChoiceAlreadySelected("Ana", "Sun", 3));
        Assert.False(ChoicesManager.ChoiceAlreadySelected("Ana", "Sun", 4));
        Assert.True(PlayerPrefs.HasKey("Ana_Sun_03"));
        Assert.Contains("Ana_Sun_03", Log(ChoicesManager.ShowList));

        ChoicesManager.ResetPlayerPrefs();
        Assert.False(ChoicesManager.ChoiceAlreadySelected("Ana", "Sun", 3));
    }

    [Fact]
    public void ASecondReadingOfACardMarksTheOptionChosenBefore()
    {
        Game();
        // Index 1 is saved for two cards, so the card that ToOptions opens, taken to be one of
        // them, shows its second Option(Clone) as the chosen one.
        ChoicesManager.SaveChoice("Marinheiro", "Estrela", 1);
        ChoicesManager.SaveChoice("Marinheiro", "Lua", 1);
        ToOptions();

        Assert.Equal("Option", Get<Animator>("Option(Clone)").runtimeAnimatorController.name);
        Assert.Equal("OptionChosen", Find("Option(Clone)", 2).GetComponent<Animator>().runtimeAnimatorController.name);
    }
}
