// Stand-in for the engine's standard assets: the blend modes of ImageEffects.Blit that the scripts name.
public enum BlendMode { Multiply, Add }
