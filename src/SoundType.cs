public enum SoundType
{
    BGMain,
    BGGame,
    Finished
}
