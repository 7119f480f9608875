using UnityEngine;

// Encargada de leer los diferentes eventos Stuckage ocurridos en la Búsqueda y dirigirlo a la GUI y a los diferentes handlers.
// Los eventos los pasa un script común entre todos los StuntReader (AIMStuntDetect.cs)
public class StuntReaderSearch : StuntReader
{
    SearchChallenge searchChallenge;

    //Variables de puntuación
    public ScoreSearchChallengeInfo challengeScore;

    public void Initialize(SearchChallenge searchChallenge)
    {
        this.searchChallenge = searchChallenge;

        aimStuntDetect = FindObjectOfType<AIMStuntDetect>();
        aimStuntDetect.SetStuntReader(this);
    }

    public override void StartChallenge()
    {
        challengeUnderway = true;
    }

    public override void StopChallenge()
    {
        challengeUnderway = false;
    }

    public ScoreSearchChallengeInfo GetPoints()
    {
        return challengeScore;
    }

    public override void RegisterStun(StunType stun, float quantity) 
    { 
    }

    public override void RecordStun(StunType stun, float quantity)
    {      
        if (challengeUnderway)
        {
            switch (stun) 
            {
                case StunType.Drift:
                    break;
                case StunType.Air:
                    break;
                case StunType.Speeding:
                    break;
				case StunType.Scratch:
                    break;
                case StunType.Destroy:
                    // The sign of a Destroy quantity picks the path: negative values count as a
                    // trap and positive ones as a hit. A quantity of zero is ignored.
                    if(quantity < 0){
                        searchChallenge.UpdateScoreTrap(quantity);
                    } else if(quantity > 0 ){
                        searchChallenge.UpdateScoreHit(quantity);
                    }
                    break;
            }              
        }
    }
}
