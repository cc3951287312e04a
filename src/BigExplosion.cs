/*
 * Spawns six explosion effects at random offsets up to 2 units, one as elapsed time passes each
 * value in times, then destroys itself.
 */
using UnityEngine;

public class BigExplosion : MonoBehaviour {
	//大爆炸 销毁之前实例化爆炸瞬间(产生爆炸的感觉)
	private float time = 0;
	private int index = 0;

	private float[] times = {0f,0.3f,0.5f,0.7f,0.8f,1f};

	void Start () {
	}
	void Update () {
		if(index >=times.Length)
		{
			Destroy(gameObject);
		}
		else
		{
			time += Time.deltaTime;
			// At most one effect spawns per frame, because index advances only once per pass.
			if(time > times[index])
			{
				float x = UnityEngine.Random.RandomRange(-2f,2f)+transform.position.x;
				float y = UnityEngine.Random.RandomRange(-2f,2f)+transform.position.y;
				Instantiate(Resources.Load("Prefabs/Effect/Explosion"),new Vector3(x,y,0),Quaternion.identity);
				index++;
			}
		}
	}
}
