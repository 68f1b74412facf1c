// Stand-in for the tk2d (2D Toolkit) plugin: the plain sprite component.
public class tk2dSprite : tk2dBaseSprite
{
}
