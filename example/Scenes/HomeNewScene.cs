// Scene HomeNew: the home page with the stickman stage, whose objects AddStage adds.
static partial class HomeNewScene
{
    [Scene("HomeNew")]
    static void HomeNew()
    {
        HomeScene.Page();
        AddStage();
    }

    static partial void AddStage();
}
