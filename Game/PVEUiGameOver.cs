/*
 * Shows and removes the game-over panel. Open creates the GameOver prefab under the fight UI root
 * and passes it the time, round and win flag; Close destroys that instance.
 */
using UnityEngine;

public class PVEUiGameOver  {
    public PVEUiGameOverTip gameOverTip;

    public PVEUiGameOver() {
        Init();
    }
    void Init() {
       
    }

    public void Destroy() {
       
    }

    public void InitUi() {
       
    }

    public void UpdateUi() {
       
    }

    public void Open(float _gameTime, int _round, bool _isWin) {
        GameObject prefab = Main.netResource.GetPrefab("GameOver");
        // If the prefab is unavailable, nothing is shown and gameOverTip keeps its old value.
        if(prefab != null) {
            GameObject obj = Main.monoTool.InstantiateObj(prefab);
            obj.transform.parent = Main.scene.fightPVE.res.uiRoot;
            // Reparenting keeps the world position, so local position and scale are reset
            // afterwards.
            obj.transform.localPosition = new Vector3(); ;
            obj.transform.localScale = new Vector3(1, 1, 1);
            gameOverTip = obj.GetComponent<PVEUiGameOverTip>();
            gameOverTip.Open(_gameTime, _round, _isWin);
            Main.guide.Check(true);
        }
    }

    public void Close() {
        if(gameOverTip != null && gameOverTip.gameObject != null) {
            GameObject.Destroy(gameOverTip.gameObject);
        }
        gameOverTip = null;
    }
}
