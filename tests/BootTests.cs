/*
 * Checks that a plain boot reads the bundled configs, requests an AdMob ad and lands on the menu.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void Job_01_Boot_reads_the_bundled_configs_requests_ads_and_opens_the_menu()
    {
        ToMenu();
        Assert.Equal("MenuScene", Engine.ActiveSceneName);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, MyAdsReadXML.myScript.AdCanShowPages);
        Assert.True(MyAdsReadXML.myScript.Is_Discount50);
        Assert.Contains("AdMob : Requseted", Output);
    }
}
