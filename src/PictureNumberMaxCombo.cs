/// <summary>
/// Combo bonus shown by MaxComboCount, the same way as PictureNumber.
/// </summary>
public class PictureNumberMaxCombo : PictureNumber
{
}
