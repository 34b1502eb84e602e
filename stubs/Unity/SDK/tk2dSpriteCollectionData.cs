// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: a type name only.
public class tk2dSpriteCollectionData
{
}
