/// <summary>
/// Item stock (0..99) in the stage dialog, shown the same way as PictureNumber.
/// </summary>
public class ItemPictureNumber : PictureNumber
{
}
