/*
 * Loads a scene that creates a GameMaster, sets its checkpoint, reloads the scene, then asserts
 * that exactly the first instance remains with its checkpoint kept.
 */
using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void GameMasterKeepsOneInstanceAcrossASceneLoad()
    {
        Host.Reset();
        Host.RegisterScene("Level", () => new GameObject("GM").AddComponent<GameMaster>());
        Host.LoadScene("Level");
        var first = Object.FindObjectOfType<GameMaster>();
        first.lastCheckpointPos = new Vector2(4, 2);
        // The reload runs the scene factory again, so a second GameMaster is built; after stepping
        // the host, only the original may remain.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level");
        Host.Step(2);
        var all = Object.FindObjectsOfType<GameMaster>();
        Assert.Single(all);
        Assert.Same(first, all[0]);
        Assert.Equal(new Vector2(4, 2), all[0].lastCheckpointPos);
    }
}
