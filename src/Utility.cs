/*
 * Holds one static helper that maps a linear level in 0 to 1 onto decibels between -80 and 0.
 */
using UnityEngine;

/// <summary>
/// ユーティリティクラス
/// よく使うメソッドをここに作るべし
/// </summary>
public class Utility
{
    /// <summary>
    /// Float型の値をdbに変換して返す（-80dbまで絞る）
    /// </summary>
    /// <param name="v">変換したいFloat値</param>
    /// <returns>変換したdb値</returns>
    public static float ConvertDb(float v)
    {
        float db = 0;
        
        if (v <= 0) {
            db = -80f;
        } else if (v >= 1f) {
            db = 0f;
        } else {
            // Example: v = 0.5 gives 30 × -0.301 ≈ -9.0 dB; v = 0.001 gives -90, which the clamp
            // raises to -80.
            db = 30 * Mathf.Log10(v);
            db = Mathf.Clamp(db, -80f, 0f);
        }
      
        return db;
    }
}
