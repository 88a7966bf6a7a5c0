namespace RennoTro
{
    /// <summary>
    /// Something in the match that plays animations by id.
    /// </summary>
    public interface IEntity
    {
        void PlayAnimation(int animid);
    }
}
