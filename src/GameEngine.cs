//===============================================
//ゲーム全体で共有する値
//===============================================
public static class GameEngine
{
    //プレイ中のステージ番号（ClearManager の保存キーと送信に使う）
    public static int stage_num;
}
