/*
 * Kinds of user-profile edit; Image is an alias of UpdateAvatar, so both equal 0.
 */
namespace Helper.User
{
    /// <summary>
    /// 用户信息修改类型，Image 与 UpdateAvatar 是同一个值（上传头像）
    /// </summary>
    public enum UserUpdateAction
    {
        UpdateAvatar = 0,
        UpdateProfile = 1,
        UpdatePhone = 2,
        NickName = 3,
        Sign = 4,
        Height = 5,
        Weight = 6,
        Birthday = 7,
        City = 8,
        Image = UpdateAvatar
    }
}
