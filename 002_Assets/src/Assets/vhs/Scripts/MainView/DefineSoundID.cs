// マップで使う効果音ID (vhs_SoundController.SEID と同じ一組)
public class DefineSoundID {

    public class ID : vhs_SoundController.SEID {}
}
