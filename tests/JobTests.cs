using UnityEngine;
using Xunit;

public class JobTests : World {
	[Fact]
	public void StartPlaysTheSplashThenLoadsTheMainMenu() {
		Run("wait 2.9");
		Assert.Equal("mainMenu", GameObject.Find("splashScreen").GetComponent<splashScreen>().nextSceneName);
		Assert.True(Logged("AdBuddiz Android key set: YOUR_ADBUDDIZ_ANDROID_PUBLISHER_KEY"));
		Assert.True(Logged("AdBuddiz ads cached"));
		Assert.True(Logged("Play Games signed in"));
		Assert.True(GameProperties.socialAuthenticated);
		Assert.True(Logged("Play music at volume 1"));
		Assert.True(Logged("Using recorder:Everyplay"));
		Assert.False(Logged("scene mainMenu"));
		Run("wait 0.2");
		Assert.True(Logged("scene mainMenu"));
		Assert.Equal("0", TextOf("scoreText"));
	}
}
